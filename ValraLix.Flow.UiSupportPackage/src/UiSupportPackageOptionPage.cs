/*
 * Exposes one boolean setting on a Visual Studio options dialog page. DialogPage persists public
 * properties, and the Description attribute supplies the help text that the page's property grid
 * shows for it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

namespace ValraLix.Flow.UiSupportPackage
{
	[System.Runtime.InteropServices.Guid("1F727690-4FB6-4f05-B21F-402C61AF54B0")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class UiSupportPackageOptionPage : DialogPage
	{
        private bool _showHardwareVendorOptions;

        [Description("Shows the elements only used by Hardware and Driver Vendors. At the moment this is only the Add New Empyt Flow Driver command.")]
		public bool ShowHardwareVendorOptions
		{
			get { return _showHardwareVendorOptions; }
			set { _showHardwareVendorOptions = value; }
		}
	}
}
