/*
 * Builds a fixed-size dialog of a prompt label, a text box and OK and Cancel buttons; the caller
 * shows it, reads Input after an OK result and may also preset the text through Input.
 */
using System;
using System.Windows.Forms;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// Asks the user for one line of text. OK is enabled only while the text is not empty.
    /// </summary>
    public class InputBox : Form
    {
        private readonly Label lbl_prompt = new Label();
        private readonly TextBox tb_input = new TextBox();
        private readonly Button btn_ok = new Button();
        private readonly Button btn_cancel = new Button();

        public InputBox(string title, string prompt, string defaultInput)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(360, 104);

            lbl_prompt.Text = prompt;
            lbl_prompt.SetBounds(12, 12, 336, 20);
            // A null default gives an empty box, so OK starts disabled.
            tb_input.Text = defaultInput ?? "";
            tb_input.SetBounds(12, 36, 336, 20);
            // The handler keeps OK in step with every later edit, including text set through
            // Input.
            tb_input.TextChanged += delegate { btn_ok.Enabled = tb_input.Text.Length > 0; };

            btn_ok.Text = "OK";
            btn_ok.DialogResult = DialogResult.OK;
            btn_ok.SetBounds(192, 70, 75, 23);
            // The default text was set before the handler was attached, so the first state is set
            // by hand here.
            btn_ok.Enabled = tb_input.Text.Length > 0;
            btn_cancel.Text = "Cancel";
            btn_cancel.DialogResult = DialogResult.Cancel;
            btn_cancel.SetBounds(273, 70, 75, 23);

            Controls.AddRange(new Control[] { lbl_prompt, tb_input, btn_ok, btn_cancel });
            AcceptButton = btn_ok;
            // Escape closes the dialog with a Cancel result.
            CancelButton = btn_cancel;
        }

        /// <summary>
        /// The text entered.
        /// </summary>
        public string Input
        {
            get { return tb_input.Text; }
            set { tb_input.Text = value; }
        }
    }
}
