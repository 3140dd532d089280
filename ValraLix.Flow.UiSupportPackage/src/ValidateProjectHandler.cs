/*
 * Runs a solution-wide validation through the IGlobalValidation service and reports the outcome in
 * a message box, while the command's menu status is decided by TransformTemplatesHandler rather
 * than here.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;

namespace ValraLix.Flow.UiSupportPackage
{
    public class ValidateProjectHandler
    {
        public const int cmdidValidateProject = 0x4D72;
        public static readonly Guid guidValidateProject = new Guid("975F4CF9-049C-42A0-B8D9-8F643652FD52");
        public const string guidValidateProjectString = "975F4CF9-049C-42A0-B8D9-8F643652FD52";

        public static void QueryStatus(object sender, IServiceProvider serviceProvider)
        {
            // Reuses TransformTemplatesHandler's status logic for this command's menu item, so any
            // change there also changes when validation is offered.
            TransformTemplatesHandler.QueryStatus(sender, serviceProvider);
        }

        public static void Invoke(IServiceProvider serviceProvider)
        {
            var serviceGlobalValidation = serviceProvider.GetService(typeof(SGlobalValidation)) as IGlobalValidation;
            System.Diagnostics.Debug.Assert(serviceGlobalValidation != null, "IGlobalValidation");

            var errors = serviceGlobalValidation.Validate();
            // Only a returned count of exactly zero is reported as success; any other value shows
            // the Stop-icon message.
            if (errors == 0)
            {
                MessageBox.Show("Your project was analyzed.\n\nNo errors were detected.", @"Flow: Project validation results", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Your project was analyzed.\n\nAt least one error was found!", @"Flow: Project validation results", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
