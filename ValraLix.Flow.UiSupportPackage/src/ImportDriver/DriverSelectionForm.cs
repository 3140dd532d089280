using System;
using System.Windows.Forms;
using ValraLix.Flow.HardwareDescription;

namespace ValraLix.Flow.UiSupportPackage.ImportDriver
{
    /// <summary>
    /// Lists the drivers put into <see cref="bs_driverInformation"/> and lets the user choose one.
    /// </summary>
    public class DriverSelectionForm : Form
    {
        /// <summary>
        /// The drivers offered; the list shows them and its selection is the binding source's current
        /// item.
        /// </summary>
        public readonly BindingSource bs_driverInformation = new BindingSource();

        private readonly ListBox lb_drivers = new ListBox();
        private readonly Label lbl_message = new Label();
        private readonly Button btn_ok = new Button();
        private readonly Button btn_cancel = new Button();

        public DriverSelectionForm()
        {
            Text = "Import Flow Driver";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(400, 240);

            bs_driverInformation.DataSource = typeof(IDriverInformation);
            lb_drivers.DataSource = bs_driverInformation;
            lb_drivers.DisplayMember = "Name";
            lb_drivers.Format += lb_drivers_Format;
            lb_drivers.SetBounds(12, 12, 376, 150);
            lb_drivers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lbl_message.SetBounds(12, 166, 376, 32);
            lbl_message.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            bs_driverInformation.CurrentChanged += delegate { ShowCurrent(); };
            bs_driverInformation.ListChanged += delegate { ShowCurrent(); };

            btn_ok.Text = "OK";
            btn_ok.DialogResult = DialogResult.OK;
            btn_ok.SetBounds(232, 204, 75, 23);
            btn_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btn_cancel.Text = "Cancel";
            btn_cancel.DialogResult = DialogResult.Cancel;
            btn_cancel.SetBounds(313, 204, 75, 23);
            btn_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            Controls.AddRange(new Control[] { lb_drivers, lbl_message, btn_ok, btn_cancel });
            ShowCurrent();
            AcceptButton = btn_ok;
            CancelButton = btn_cancel;
        }

        /// <summary>
        /// The driver selected in the list, or null when the list is empty.
        /// </summary>
        public IDriverInformation SelectedDriver
        {
            get { return bs_driverInformation.Current as IDriverInformation; }
        }

        /// <summary>A driver is listed with its version and vendor.</summary>
        private static void lb_drivers_Format(object sender, ListControlConvertEventArgs e)
        {
            var driver = e.ListItem as IDriverInformation;
            if (driver == null)
                return;
            e.Value = string.Format("{0} {1}{2}", driver.Name, driver.Version,
                                    string.IsNullOrEmpty(driver.VendorName) ? "" : " (" + driver.VendorName + ")").Trim();
        }

        /// <summary>
        /// Shows how the selected driver was rated against the hardware description; OK needs a
        /// selection.
        /// </summary>
        private void ShowCurrent()
        {
            var driver = SelectedDriver;
            btn_ok.Enabled = driver != null;
            if (driver == null)
                lbl_message.Text = "No driver package was found.";
            else if (!string.IsNullOrEmpty(driver.UserMessage))
                lbl_message.Text = driver.UserMessage;
            else
                lbl_message.Text = driver.CanImport ? "The driver can be imported." : "The driver cannot be imported.";
        }
    }
}
