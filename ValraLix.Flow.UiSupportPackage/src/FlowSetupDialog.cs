/*
 * Edits a FlowHardwarePlatformSetup in place through a fixed-size modal form. The constructor lays
 * out one labelled text box per setting from top to bottom, fills each box from the current value,
 * then sizes the window to fit the rows. OK is enabled only while the short name and setup file
 * boxes hold non-blank text. Clicking it copies every trimmed box into the settings object and
 * closes the form with OK. Cancel closes it without touching the settings.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// Edits the setup settings in place: OK writes the text boxes back into the settings, Cancel
    /// leaves them as they were. The caller writes them out after OK.
    /// </summary>
    public class FlowSetupDialog : Form
    {
        private readonly FlowHardwarePlatformSetup settings;
        private readonly string projectDirectory;
        private readonly TextBox tb_fullName = new TextBox { Name = "tb_fullName" };
        private readonly TextBox tb_shortName = new TextBox { Name = "tb_shortName" };
        private readonly TextBox tb_vendorName = new TextBox { Name = "tb_vendorName" };
        private readonly TextBox tb_url = new TextBox { Name = "tb_url" };
        private readonly TextBox tb_description = new TextBox { Name = "tb_description", Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly TextBox tb_setupName = new TextBox { Name = "tb_setupName" };
        private readonly TextBox tb_icon = new TextBox { Name = "tb_icon" };
        private readonly Button btn_icon = new Button { Text = "..." };
        private readonly Button btn_ok = new Button();
        private readonly Button btn_cancel = new Button();
        /// <summary>
        /// Set through DriverSetup, which also switches the window title; nothing else in the form
        /// reads it.
        /// </summary>
        private bool driverSetup;

        public FlowSetupDialog(FlowHardwarePlatformSetup settings, string projectDirectory)
        {
            this.settings = settings;
            this.projectDirectory = projectDirectory;

            Text = "Flow Platform Setup";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(430, 300);

            // y is the top of the next row, and each AddRow call advances it by 26 plus that row's
            // extra height: 12 + 7×26 + 40 = 234 after the last row.
            int y = 12;
            AddRow("Full name:", tb_fullName, settings.FullName, ref y, 0);
            AddRow("Short name:", tb_shortName, settings.ShortName, ref y, 0);
            AddRow("Vendor:", tb_vendorName, settings.VendorName, ref y, 0);
            AddRow("Web address:", tb_url, settings.Url, ref y, 0);
            AddRow("Description:", tb_description, settings.Description, ref y, 40);
            AddRow("Setup file:", tb_setupName, settings.SetupName, ref y, 0);
            AddRow("Icon (.ico):", tb_icon, settings.Icon, ref y, 0);
            // Narrows the box from 312 to 278 so that it ends at 384; the 30-wide browse button at
            // 388 then ends at 418, level with the right edge of the other boxes.
            tb_icon.Width -= 34;
            btn_icon.SetBounds(tb_icon.Right + 4, tb_icon.Top - 1, 30, 23);
            btn_icon.Click += btn_icon_Click;

            btn_ok.Text = "OK";
            btn_ok.SetBounds(262, y + 8, 75, 23);
            btn_ok.Click += btn_ok_Click;
            btn_cancel.Text = "Cancel";
            // Cancel closes the form through its DialogResult alone. OK has none, so its click
            // handler copies the values first and sets the result afterwards.
            btn_cancel.DialogResult = DialogResult.Cancel;
            btn_cancel.SetBounds(343, y + 8, 75, 23);
            // Fits the window to the rows: with y = 234 the buttons sit at 242 and the height is
            // 277, leaving a 12-pixel margin below them.
            ClientSize = new System.Drawing.Size(430, y + 43);

            // A setup needs a short name (it names the installation folder) and a setup file.
            tb_shortName.TextChanged += delegate { UpdateOk(); };
            tb_setupName.TextChanged += delegate { UpdateOk(); };
            // Sets the initial OK state from the loaded values, so settings with an empty short
            // name open with OK disabled.
            UpdateOk();

            Controls.AddRange(new Control[] { btn_icon, btn_ok, btn_cancel });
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

        private void AddRow(string label, TextBox textBox, string value, ref int y, int extraHeight)
        {
            var l = new Label { Text = label, AutoSize = false };
            l.SetBounds(12, y + 3, 90, 20);
            textBox.SetBounds(106, y, 312, 20 + extraHeight);
            // A null setting shows as an empty box and is saved back as an empty string after OK.
            textBox.Text = value ?? "";
            Controls.Add(l);
            Controls.Add(textBox);
            y += 26 + extraHeight;
        }

        private void UpdateOk()
        {
            // Whitespace-only text counts as empty, since it trims to length 0.
            btn_ok.Enabled = tb_shortName.Text.Trim().Length > 0 && tb_setupName.Text.Trim().Length > 0;
        }

        /// <summary>An icon inside the project folder is kept relative to it.</summary>
        private void btn_icon_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Icons (*.ico)|*.ico|All files (*.*)|*.*", InitialDirectory = projectDirectory })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                string relative = PathUtil.RelativePathTo(projectDirectory, dialog.FileName);
                // A relative path beginning with ".." points above the project folder, so the full
                // path is stored instead.
                tb_icon.Text = relative.StartsWith("..") ? dialog.FileName : relative;
            }
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // Values are stored trimmed, the same test UpdateOk applies before OK can be pressed.
            settings.FullName = tb_fullName.Text.Trim();
            settings.ShortName = tb_shortName.Text.Trim();
            settings.VendorName = tb_vendorName.Text.Trim();
            settings.Url = tb_url.Text.Trim();
            settings.Description = tb_description.Text.Trim();
            settings.SetupName = tb_setupName.Text.Trim();
            settings.Icon = tb_icon.Text.Trim();
            DialogResult = DialogResult.OK;
        }
    }
}
