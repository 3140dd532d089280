/*
 * Registers the Visual Studio package for the hardware description designer. Its attributes bind
 * the editor factory to the .hardwareinfo, .driver and .driverinfo extensions and nest .diagram
 * files under them in two project systems. They also register the options page, menu resource,
 * directive processor and two services. The constructor registers creator callbacks, so each
 * service is built lazily the first time it is requested. Initialize creates the error list
 * provider that the firmware parser service writes its tasks into.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextTemplating.VSHost;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// This class implements the package exposed by this assembly.
	/// </summary>
	[Microsoft.VisualStudio.Shell.ProvideEditorExtension(
		typeof(HardwareDescriptionEditorFactory),
		"." + ValraLix.Flow.HardwareDescription.Constants.DesignerFileExtensionHardwareInfo, 82
	)]
	[Microsoft.VisualStudio.Shell.ProvideLoadKey("Standard", "1.0", "Flow Hardware Description", "Sample Author", 200)]
	[Microsoft.VisualStudio.Shell.ProvideToolboxItems(4)]
	[ProvideDirectiveProcessor(typeof(HardwareDescriptionDirectiveProcessor), "HardwareDescriptionDirectiveProcessor", "A directive processor that provides access to HardwareDescription files")]
	[Guid(ValraLix.Flow.HardwareDescription.Constants.HardwareDescriptionPackageId)]
	[ProvideOptionPage(typeof(FirmwareParserOptionPage), "Flow", "FirmwareParser", 21543, 13216, true)]
	[ProvideMenuResource("1000.ctmenu", 80)]

	// register file extensions to be handled within VisualStudio environment
	[ProvideRelatedFile(".hardwareinfo", ".diagram", ProjectSystem="{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", FileOptions=RelatedFileType.OpenWithProjectBehavior)]
	[ProvideRelatedFile(".hardwareinfo", ".diagram", ProjectSystem="{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", FileOptions=RelatedFileType.OpenWithProjectBehavior)]
	[ProvideEditorExtension(typeof(HardwareDescriptionEditorFactory), "." + ValraLix.Flow.HardwareDescription.Constants.DesignerFileExtensionDriverDescription, 82)]
	[ProvideRelatedFile(".driver", ".diagram", ProjectSystem = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", FileOptions = RelatedFileType.OpenWithProjectBehavior)]
	[ProvideRelatedFile(".driver", ".diagram", ProjectSystem = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", FileOptions = RelatedFileType.OpenWithProjectBehavior)]
	[ProvideEditorExtension(typeof(HardwareDescriptionEditorFactory), "." + ValraLix.Flow.HardwareDescription.Constants.DesignerFileExtensionDriverInfo, 82)]
	[ProvideRelatedFile(".driverinfo", ".diagram", ProjectSystem = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", FileOptions = RelatedFileType.OpenWithProjectBehavior)]
	[ProvideRelatedFile(".driverinfo", ".diagram", ProjectSystem = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", FileOptions = RelatedFileType.OpenWithProjectBehavior)]
	[ProvideService(typeof(DataService.SHardwareDescriptionDataService))]
	[ProvideService(typeof(SFirmwareParser))]
	internal sealed class HardwareDescriptionPackage : HardwareDescriptionPackageBase
	{
		// Set only in Initialize and passed to each FirmwareParserService the callback creates, so
		// the parser service relies on Initialize having run before it is first requested.
		private ErrorListProvider errorList;
		#region Package Members

		// AddService with promote set to true offers both services to the global service provider,
		// and the callbacks run only on the first request for each type.
		public HardwareDescriptionPackage()
		{
			((IServiceContainer)this).AddService(typeof(ValraLix.Flow.HardwareDescription.DataService.SHardwareDescriptionDataService), new ServiceCreatorCallback(createDataService), true);
			((IServiceContainer)this).AddService(typeof(SFirmwareParser), new ServiceCreatorCallback(createFirmwareParserService), true);
		}

		/// <summary>
		/// Initialization of the package; this method is called right after the package is sited, so this is the place
		/// where you can put all the initialization code that rely on services provided by VisualStudio.
		/// </summary>
		protected override void Initialize()
		{
			// The base initialization runs first so the services it sets up are available before
			// the error list provider is created.
			base.Initialize();
			// The provider guid groups this package's tasks in the Error List under one provider
			// named "Hardware Description".
			errorList = new ErrorListProvider(this)
			{
				ProviderName = "Hardware Description",
				ProviderGuid = new Guid(0x9ec14be5, 0xd6e1, 0x4b38, 0xbb, 0x12, 0x57, 0xa0, 0xaa, 0x67, 0x12, 0xc8)
			};

			// Register the applications's other restricted elements also
			ValraLix.Dsl.UserRestrictions.UserRestrictionProvider.RegisterAllRestrictedElements<ValraLix.Flow.HardwareDescription.HardwareDescriptionDiagram>();
		}

		// Returns null when asked through any container other than this package, and builds an
		// instance only for the exact data service type.
		private object createDataService(IServiceContainer container, Type serviceType)
		{
			if (container != this)
				return null;

			if (serviceType == typeof(ValraLix.Flow.HardwareDescription.DataService.SHardwareDescriptionDataService))
				return new ValraLix.Flow.HardwareDescription.DataService.HardwareDescriptionDataService(this);

			return null;
		}

		// GetDialogPage returns the registered option page; the "as" cast yields null for any
		// other type, which the parser service turns into an empty doxygen path.
		private object createFirmwareParserService(IServiceContainer container, Type serviceType)
		{
			if (container != this)
				return null;

			if (serviceType == typeof(SFirmwareParser))
				return new FirmwareParserService(this, GetDialogPage(typeof(FirmwareParserOptionPage)) as FirmwareParserOptionPage, errorList);

			return null;
		}
		#endregion
	}
}
