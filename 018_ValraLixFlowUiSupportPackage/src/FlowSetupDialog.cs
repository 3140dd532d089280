using System;
using System.Windows.Forms;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// Edits the setup settings in place; the caller writes them out after OK.
    /// </summary>
    public class FlowSetupDialog : Form
    {
        private readonly FlowHardwarePlatformSetup settings;
        private readonly string projectDirectory;
        private readonly PropertyGrid pg_settings = new PropertyGrid();
        private readonly Button btn_ok = new Button();
        private readonly Button btn_cancel = new Button();
        private bool driverSetup;

        public FlowSetupDialog(FlowHardwarePlatformSetup settings, string projectDirectory)
        {
            this.settings = settings;
            this.projectDirectory = projectDirectory;

            Text = "Flow Platform Setup";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(420, 320);

            pg_settings.SelectedObject = settings;
            pg_settings.ToolbarVisible = false;
            pg_settings.SetBounds(12, 12, 396, 264);
            pg_settings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            btn_ok.Text = "OK";
            btn_ok.DialogResult = DialogResult.OK;
            btn_ok.SetBounds(252, 286, 75, 23);
            btn_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btn_cancel.Text = "Cancel";
            btn_cancel.DialogResult = DialogResult.Cancel;
            btn_cancel.SetBounds(333, 286, 75, 23);
            btn_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            Controls.AddRange(new Control[] { pg_settings, btn_ok, btn_cancel });
            AcceptButton = btn_ok;
            CancelButton = btn_cancel;
        }

        /// <summary>
        /// True when the settings are those of a driver package rather than a platform setup.
        /// </summary>
        public bool DriverSetup
        {
            get { return driverSetup; }
            set
            {
                driverSetup = value;
                Text = value ? "Flow Driver Package" : "Flow Platform Setup";
            }
        }
    }
}
