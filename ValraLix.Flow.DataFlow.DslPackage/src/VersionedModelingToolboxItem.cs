using System;
using System.Collections;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace ValraLix.Flow.DataFlow
{
  /// <summary>
  /// Toolbox item with version information.
  /// </summary>
  [Serializable]
  internal class VersionedModelingToolboxItem : ModelingToolboxItem
  {
    /// <summary>
    /// Initialize an instance of the VersionedModelingToolboxItem class.
    /// </summary>
    public VersionedModelingToolboxItem(string id, int position, string displayName, System.Drawing.Bitmap bitmap, string tabNameId, string tabName, string f1Keyword, string tooltip, ElementGroupPrototype prototype, ICollection toolboxFilters)
      : base(id, position, displayName, bitmap, tabNameId, tabName, f1Keyword, tooltip, prototype, toolboxFilters)
    {
    }

    /// <summary>
    /// Gets or sets the version of the model this toolbox item is created for.
    /// </summary>
    public int ModelVersion
    {
      // Version of the model the item was built for; nothing here fills it in, so it stays zero
      // unless a creator sets it.
      get; set;
    }

    /// <summary>
    /// Gets or sets the project of the model this toolbox item is created for.
    /// </summary>
    public string Project
    {
      // Project the item belongs to; left null unless a creator sets it.
      get; set;
    }
  }
}
