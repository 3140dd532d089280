using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Shell;
using System.Windows.Forms;

namespace ValraLix.Flow.Datastructures
{
	#region Attribute
	[ComVisible(true)]
	[DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\10.0")]
	[Microsoft.VisualStudio.Modeling.Shell.ProvideBindingPath]
	[Microsoft.VisualStudio.Modeling.Shell.ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute("Datastructures", typeof(DatastructuresEditorFactory))]
	[PackageRegistration(RegisterUsing = RegistrationMethod.CodeBase, UseManagedResourcesOnly = true)]
    [ProvideToolWindow(typeof(DatastructuresExplorerToolWindow), MultiInstances = false, Style = VsDockStyle.Tabbed, Orientation = ToolWindowOrientation.Right, Window="{3AE79031-E1BC-11D0-8F78-00A0C9110057}")]
    [ProvideToolWindowVisibility(typeof(DatastructuresExplorerToolWindow), Constants.DatastructuresEditorFactoryId)]
    [ProvideStaticToolboxGroup("@DatastructuresToolboxTab;ValraLix.Flow.Datastructures.Dsl.dll", "ValraLix.Flow.Datastructures.DatastructuresToolboxTab")]
    [ProvideStaticToolboxItem("ValraLix.Flow.Datastructures.DatastructuresToolboxTab", "@VariableToolboxItem;ValraLix.Flow.Datastructures.Dsl.dll", "ValraLix.Flow.Datastructures.VariableToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "Variable", "@VariableToolboxBitmap;ValraLix.Flow.Datastructures.Dsl.dll", 0xFF00FF)]
    [ProvideStaticToolboxItem("ValraLix.Flow.Datastructures.DatastructuresToolboxTab", "@RecordToolboxItem;ValraLix.Flow.Datastructures.Dsl.dll", "ValraLix.Flow.Datastructures.RecordToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "Record", "@RecordToolboxBitmap;ValraLix.Flow.Datastructures.Dsl.dll", 0xFF00FF)]
    [ProvideStaticToolboxItem("ValraLix.Flow.Datastructures.DatastructuresToolboxTab", "@OutputEventToolboxItem;ValraLix.Flow.Datastructures.Dsl.dll", "ValraLix.Flow.Datastructures.OutputEventToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "OutputEvent", "@OutputEventToolboxBitmap;ValraLix.Flow.Datastructures.Dsl.dll", 0xFF00FF)]
    [ProvideStaticToolboxItem("ValraLix.Flow.Datastructures.DatastructuresToolboxTab", "@FunctionToolboxItem;ValraLix.Flow.Datastructures.Dsl.dll", "ValraLix.Flow.Datastructures.FunctionToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "Function", "@FunctionToolboxBitmap;ValraLix.Flow.Datastructures.Dsl.dll", 0xFF00FF)]
    [ProvideStaticToolboxItem("ValraLix.Flow.Datastructures.DatastructuresToolboxTab", "@CommentToolboxItem;ValraLix.Flow.Datastructures.Dsl.dll", "ValraLix.Flow.Datastructures.CommentToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "Comment", "@CommentToolboxBitmap;ValraLix.Flow.Datastructures.Dsl.dll", 0xFF00FF)]
    [ProvideStaticToolboxItem("ValraLix.Flow.Datastructures.DatastructuresToolboxTab", "@CommentConnectionToolboxItem;ValraLix.Flow.Datastructures.Dsl.dll", "ValraLix.Flow.Datastructures.CommentConnectionToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "CommentConnection", "@CommentConnectionToolboxBitmap;ValraLix.Flow.Datastructures.Dsl.dll", 0xFF00FF)]
	[ProvideEditorFactory(typeof(DatastructuresEditorFactory), 103, TrustLevel = __VSEDITORTRUSTLEVEL.ETL_AlwaysTrusted)]
	[ProvideEditorExtensionAttribute(typeof(DatastructuresEditorFactory), ".datastruct", 82)]
	[ProvideRelatedFile(".datastruct", ".diagram", ProjectSystem="{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", FileOptions=RelatedFileType.BuildAction)]
	[ProvideRelatedFile(".datastruct", ".diagram", ProjectSystem="{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", FileOptions = RelatedFileType.BuildAction)]
	[RegisterAsDslToolsEditor]
	#endregion
	
	/// <summary>
	/// This is the Package that implements the juice package that is registered for Visual Studio corresponding to the editor factory's guid.  
	/// </summary>

	#region Class Declaration
    internal abstract partial class DatastructuresPackageBase : ModelingPackage
	#endregion
	{
        #region Fields
        /// <summary>
        /// This is the instance of return (creation) the custom toolbox for this Datastructures domain model. 
        /// </summary>
        protected DatastructuresToolboxHelper toolboxHelper;  
        #endregion
        
        #region Constructor
        /// <summary>
        /// Initialization of the package, this method overrides DsPackage.Initialize method to create and register 
        /// the editor factory, the toolbox helper, the command set and the explorer tool window.
        /// </summary>
        protected override void Initialize()
        {
           // The base class must be initialized first, since the registrations below depend on the
           // package being sited.
           base.Initialize();
   
            // The editor factory is registered before the command set and the tool window are set
            // up.
            this.RegisterEditorFactory(new DatastructuresEditorFactory(this));

            // The toolbox helper is created before SetupDynamicToolbox and before any toolbox
            // callback, both of which read it.
            this.toolboxHelper = new DatastructuresToolboxHelper(this);
            
            // CommandSet initialization requires a IMenuCommandService from VSPackage, so can only really do
		    // this once Package has been sited.
		    DatastructuresCommandSet commandSet = new DatastructuresCommandSet(this);
		    // Initialize registers the commands with the menu command service, which exists only
		    // once the package is sited.
		    commandSet.Initialize();
		
		    // This is optional, but any ToolWindows registered with the shell will automatically have their
		    // visibility synchronized with the active state of the document. ie: palette windows.
		    this.AddToolWindow(typeof(DatastructuresExplorerToolWindow));

            // The dynamic toolbox setup runs last, after the toolbox helper has been assigned.
            SetupDynamicToolbox();
        }
        #endregion

        #region ToolboxItemProvider
        /// <summary>
        /// Creates a list that contains all the toolbox items to be visible on our designer.
        /// </summary>
        protected override IList<ModelingToolboxItem> CreateToolboxItems()
        {
            try
            {
                Debug.Assert(this.toolboxHelper != null, "Toolbox helper is not initialized");
                return this.toolboxHelper.CreateToolboxItems();
            }
            catch (Exception ex)
            {
                Debug.Fail(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        "Exception thrown during toolbox item creation.  This may result in Package Load Failure:\r\n\r\n{0}", ex));
                // The exception is rethrown after reporting, so a toolbox failure still fails the
                // package load instead of leaving an empty toolbox.
                throw;
            }
       }

        /// <summary>
        /// Gets the data for the toolbox item with given id.
        /// </summary>
        /// <param name="itemId">Item Id</param>
        /// <param name="format">Data format.</param>
        /// <returns>Data for the toolbox item.</returns>
        protected override object GetToolboxItemData(string itemId, DataFormats.Format format)
        {
            Debug.Assert(this.toolboxHelper != null, "Toolbox helper is not initialized");
            return this.toolboxHelper.GetToolboxItemData(itemId, format);
        } 
        #endregion
	}
}
