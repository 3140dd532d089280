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
            lb_drivers.SetBounds(12, 12, 376, 180);
            lb_drivers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            btn_ok.Text = "OK";
            btn_ok.DialogResult = DialogResult.OK;
            btn_ok.SetBounds(232, 204, 75, 23);
            btn_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btn_cancel.Text = "Cancel";
            btn_cancel.DialogResult = DialogResult.Cancel;
            btn_cancel.SetBounds(313, 204, 75, 23);
            btn_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            Controls.AddRange(new Control[] { lb_drivers, btn_ok, btn_cancel });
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
    }
}
