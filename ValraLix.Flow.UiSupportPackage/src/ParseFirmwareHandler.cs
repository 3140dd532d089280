/*
 * Adds a context command that is visible only when exactly one item is selected and its name ends
 * with the hardware description or driver description extension, compared case-insensitively. When
 * invoked, it hands the selected project item to the firmware parser service and does no parsing
 * itself.
 */
using System;
using EnvDTE;
using EnvDTE80;
using System.ComponentModel.Design;
using System.Diagnostics;
using ValraLix.Flow.HardwareDescription;

namespace ValraLix.Flow.UiSupportPackage
{
    internal class ParseFirmwareHandler
    {
        public const int cmdidParseFirmware = 0x6E1F;
        /// <summary>
        /// The string is parsed once, at type initialization, into the static Guid below.
        /// </summary>
        private const string guidParseFirmwareString = "E7815E18-5837-4138-9935-61C406E04257";

        public static readonly Guid guidParseFirmware = new Guid( guidParseFirmwareString );

        public static void QueryStatus( object sender, IServiceProvider serviceProvider )
        {
            var menuCommand = sender as MenuCommand;

            Debug.Assert( menuCommand != null, "sender is not a MenuCommand" );

            var dte = serviceProvider.GetService( typeof(_DTE) ) as DTE;
            Debug.Assert( dte != null, "DTE" );

            // With zero or several items selected, the command is hidden rather than disabled.
            if (dte.SelectedItems.Count != 1)
            {
                menuCommand.Visible = false;
            }
            else
            {
                var name = dte.SelectedItems.Item( 1 ).Name;
                menuCommand.Visible = name.EndsWith( Flow.Const.FileExtensionHardwareDescription,
                                                     StringComparison.InvariantCultureIgnoreCase ) || name.EndsWith(
                                                         Flow.Const.FileExtensionDriverDescription,
                                                         StringComparison.InvariantCultureIgnoreCase );
            }
        }

        public static void Invoke( IServiceProvider serviceProvider )
        {
            var dte = serviceProvider.GetService( typeof(_DTE) ) as DTE;
            Debug.Assert( dte != null, "DTE" );

            // The parser service is resolved before the selection check, so a missing service
            // trips the assertion even when nothing would be parsed.
            var parser =
                serviceProvider.GetService( typeof(SFirmwareParser) ) as IFirmwareParser;
            Debug.Assert( parser != null, "IFirmwareParser" );

            // This repeats the QueryStatus condition, because Invoke can be reached without
            // QueryStatus having just run.
            if (dte.SelectedItems.Count != 1)
                return;

            var projectitem = dte.SelectedItems.Item( 1 ).ProjectItem;
            parser.ParseFirmwareCommandInvoke( projectitem );
        }
    }
}
