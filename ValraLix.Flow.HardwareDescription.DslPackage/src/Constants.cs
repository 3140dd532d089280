using System;
using System.ComponentModel.Design;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Constants used by both the Package and Editor factory.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// Designer file extension (".").
		/// </summary>
		public const string DesignerFileExtensionHardwareDescription = "hardware";

		/// <summary>
		/// Designer file extension (".").
		/// </summary>
		public const string DesignerFileExtensionDriverDescription = "driver";

		/// <summary>
		/// Designer file extension (".").
		/// </summary>
		public const string DesignerFileExtensionHardwareInfo = "hardwareinfo";

		/// <summary>
		/// Designer file extension (".").
		/// </summary>
		public const string DesignerFileExtensionDriverInfo = "driverinfo";
		/// <summary>
		/// Designer file extension (".").
		/// </summary>
		public const string DesignerFileExtension = "hardware";

		/// <summary>
		/// Product name.
		/// </summary>
		public const string ProductName = "HardwareDescription";

		/// <summary>
		/// Company name.
		/// </summary>
		public const string CompanyName = "Example University";

		// Registry strings - the build system needs these as will the Setup project.
		/// <summary>
		/// Product version (used when building load keys, so should be in the X.Y.Z.A format.
		/// </summary>
		public const string ProductVersion = "1.0.0.0";

		/// <summary>
		/// HardwareDescriptionPackage GUID string.
		/// </summary>
		public const string HardwareDescriptionPackageId = "fc53bd06-58f0-4588-bf83-632db6d04bba";

		/// <summary>
		/// HardwareDescriptionEditorFactory GUID string.
		/// </summary>
		public const string HardwareDescriptionEditorFactoryId = "640e3c2c-eeb4-429b-9b91-1b3578206b46";

		/// <summary>
		/// Default Model Diagram extension
		/// </summary>
		public const string DefaultDiagramExtension = ".diagram";
		/// <summary>
		/// HardwareDescriptionModelExplorerToolWindow GUID string.
		/// </summary>
		public const string HardwareDescriptionModelExplorerToolWindowId = "6c276297-6acd-4e9a-8740-b61ba834004b";

		/// <summary>
		/// Shared command-set GUID; the CommandIDs below and the menu resource must use the same
		/// value.
		/// </summary>
		public const string HardwareDescriptionCommandSetId = "cd50983e-7d49-442f-ae16-a8fc3532224b";

		/// <summary>
		/// CommandID ModelDiagramMenu (ECM: 0x00010000).
		/// </summary>
		public static readonly CommandID HardwareDescriptionDiagramMenu = new CommandID(new Guid(HardwareDescriptionCommandSetId), 0x00010000);

		/// <summary>
		/// CommandID ModelExplorerMenu (ECM: 0x00010001).
		/// </summary>
		public static readonly CommandID HardwareDescriptionExplorerMenu = new CommandID(new Guid(HardwareDescriptionCommandSetId), 0x00010001);

		/// <summary>
		/// CommandID ViewModelExplorerCommand (ECM: 0x00000001).
		/// </summary>
		public static readonly CommandID ViewHardwareDescriptionExplorerCommand = new CommandID(new Guid(HardwareDescriptionCommandSetId), 0x00000001);

	}
}
