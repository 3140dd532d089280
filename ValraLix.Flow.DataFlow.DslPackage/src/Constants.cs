/*
 * Holds the fixed identifiers the DataFlow designer package shares: file extensions, product
 * naming, package, editor factory and command-set GUIDs, and the menu and command IDs built from
 * that command set.
 */
namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.ComponentModel.Design;

	internal static class Constants
	{
		#region Product information
		public const string DesignerFileExtension = "dataflow";
		public const string ProductName = "DataFlow";
		public const string CompanyName = "Example Labs";
		public const string ProductVersion = "1.0.0.0";
		public const string DataFlowPackageId = "9662f1ed-18fe-49e9-a4cd-ebf6f559106d";
		public const string DataFlowEditorFactoryId = "29bba8ff-8f30-4464-b6b1-0484e3f27bbc";
		public const string DefaultDiagramExtension = ".diagram";
		public const string DataFlowCommandSetId = "f79a280c-6e02-45e8-aad1-df06c594dbef";
		#endregion

		#region Clipboard format names
		#endregion

		#region Command Id
		/// <summary>
		/// Each CommandID pairs the one command-set GUID with a numeric ID; the diagram view's
		/// context menu uses DataFlowDiagramMenu.
		/// </summary>
		public static readonly CommandID DataFlowDiagramMenu = new CommandID(new Guid(DataFlowCommandSetId), 0x10000);
		public static readonly CommandID DataFlowExplorerMenu = new CommandID(new Guid(DataFlowCommandSetId), 0x10001);
		public static readonly CommandID ViewDataFlowExplorerCommand = new CommandID(new Guid(DataFlowCommandSetId), 0x0001);
		#endregion

		#region Toolbox context
		#endregion
	}
}
