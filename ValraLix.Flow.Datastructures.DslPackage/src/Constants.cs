using System;
using System.ComponentModel.Design;

namespace ValraLix.Flow.Datastructures
{

	/// <summary>
	/// Constants that must be matched between the .ctc and .cs files.  Note that the other constants you'll use in the codebase are defined in the resource file.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// File extension of Datastructures documents.
		/// </summary>
		public const   string  DesignerFileExtension = "datastruct"; 

		/// <summary>
		/// The Caption mentioned in the PackageRegistration and ProvideEditorExtensions attributes
		/// </summary>
		public const string ProductName = "Datastructures";

		/// <summary>
		/// The Company name mentioned in the PackageRegistration and ProvideEditorExtension attributes
		/// </summary>
		public const string CompanyName = "Example Research Institute";

		/// <summary>
		/// The version number of the extension. This is used in the PackageRegistration attribute.
		/// </summary>
		public const string ProductVersion = "1.0.0.0";

		/// <summary>
		/// Guid of the ctc file.  Matches the value of guid property of the class DatastructuresPackage.
		/// </summary>
		public const string DatastructuresPackageId = "d63231b2-77f2-4cae-9eb5-a5864523ce7a";
		
		/// <summary>
		/// The unique Guid for the editor factory.  This must match the value used in Datastructures_EditorFactoryGuid in the .ctc file.
		/// </summary>
		public const string DatastructuresEditorFactoryId = "914e7427-f8c6-4815-a0ce-00e1176d798f";

		/// <summary>
		/// Default file extension for a diagram file.  For example, the file extension that ends up in the registry under .extension\OpenWithList\DefaultFileExtension
		/// </summary>
		public  const string DefaultDiagramExtension = ".diagram";
		
		/// <summary>
		/// Datastructures ModelExplorer ToolWindow identifier.  This must match the value used in the GuidSymbol DatastructuresModelExplorerToolWindowId of the .vsct file.
		/// </summary>
		public const string DatastructuresModelExplorerToolWindowId   = "6787138f-ae20-43ca-9d89-16b84d132423";

		/// <summary>
		/// Identifier for the command set.  This must match the value used in the GuidSymbol DatastructuresCommandSetId of the .vsct file.
		/// </summary>
		public const string DatastructuresCommandSetId                = "4cb3c29c-f50f-4377-9c5f-7cee1b9d9a92";

		/// <summary>
		/// Context menu for the document window.
		/// </summary>
		public static readonly CommandID DatastructuresDiagramMenu = new CommandID(new Guid(DatastructuresCommandSetId), 0x10000);

		/// <summary>
		/// Context menu for the Datastructures Explorer window.
		/// </summary>
		public static readonly CommandID DatastructuresExplorerMenu = new CommandID(new Guid(DatastructuresCommandSetId), 0x10001);

		/// <summary>
		/// Command ID for View DatastructuresExplorer command
		/// </summary>
		public static readonly CommandID ViewDatastructuresExplorerCommand = new CommandID(new Guid(DatastructuresCommandSetId), (int)0x1);
	}
}
