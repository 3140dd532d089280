using System;
using System.Windows.Forms;
using EnvDTE;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// Shows the Flow references of <see cref="TargetProject"/>.
    /// </summary>
    public class ManageFlowReferencesForm : Form
    {
        private readonly ListBox lb_references = new ListBox();
        private readonly Button btn_close = new Button();
        private Project targetProject;

        public ManageFlowReferencesForm()
        {
            Text = "Manage Flow References";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(400, 240);

            lb_references.SetBounds(12, 12, 376, 180);
            lb_references.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btn_close.Text = "Close";
            btn_close.DialogResult = DialogResult.Cancel;
            btn_close.SetBounds(313, 204, 75, 23);
            btn_close.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            Controls.AddRange(new Control[] { lb_references, btn_close });
            CancelButton = btn_close;
        }

        public _DTE DTEInstance { get; set; }

        public Project TargetProject
        {
            get { return targetProject; }
            set
            {
                targetProject = value;
                lb_references.Items.Clear();
                if (value != null)
                    lb_references.Items.Add(value.Name);
            }
        }
    }
}
