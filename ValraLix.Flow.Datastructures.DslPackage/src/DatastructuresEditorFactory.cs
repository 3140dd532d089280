using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// Defines the editor factory used for the DSL document and view. This is an editor
	/// factory that serves the core designer editor.
	/// This implementation can be overridden and you can edit the replacement implementation in the
	/// ...EditorFactoryExtension folder. For more information see http://go.microsoft.com/fwlink/?LinkID=131412.
	/// </summary>
	internal abstract class DatastructuresEditorFactoryBase : ModelingEditorFactory
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="serviceProvider">Service provider</param>
		protected DatastructuresEditorFactoryBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		#endregion

		#region Overrides
		/// <summary>
		/// Creates a new document data object
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="hierarchy"></param>
		/// <param name="itemId"></param>
		/// <returns></returns>
		public override ModelingDocData CreateDocData(string fileName, IVsHierarchy hierarchy, uint itemId)
		{
			// The doc data is always created with this factory's GUID as its editor factory id;
			// the file name, hierarchy and item id are not used here.
			return new DatastructuresDocData(this.ServiceProvider, typeof(DatastructuresEditorFactory).GUID);
		}

		/// <summary>
		/// Creates a document view object for the specified document data
		/// </summary>
		/// <returns></returns>
		protected override ModelingDocView CreateDocView(ModelingDocData docData, string physicalView, out string editorCaption)
		{
			// An empty caption means no extra caption text is added to the editor window title.
			editorCaption = string.Empty;
			return new DatastructuresDocView(docData, this.ServiceProvider);
		}
		#endregion
	}

	/// <summary>
	/// This GUID identifies the editor factory and must stay stable, since it is passed to every
	/// doc data and used for registration.
	/// </summary>
	[Guid("914e7427-f8c6-4815-a0ce-00e1176d798f")]
	internal class DatastructuresEditorFactory : DatastructuresEditorFactoryBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DatastructuresEditorFactory(IServiceProvider serviceProvider) : base(serviceProvider) { }
	}
}
