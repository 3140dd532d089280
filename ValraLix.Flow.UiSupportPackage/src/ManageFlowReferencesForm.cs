/*
 * Shows each other Flow project of the solution as a checkbox that is checked when the target
 * project already references it, and on OK turns the checks into added or removed project
 * references. Setting TargetProject rebuilds the list, so DTEInstance must be set before it; with
 * either unset the list stays empty. The checked list and flowProjects are filled side by side and
 * read by the same index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using VSLangProj;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// Lists the Flow projects of the solution of <see cref="DTEInstance"/>, each checked when
    /// <see cref="TargetProject"/> references it; OK adds the references newly checked and removes
    /// those unchecked.
    /// </summary>
    public class ManageFlowReferencesForm : Form
    {
        private readonly CheckedListBox clb_flowProjects = new CheckedListBox();
        private readonly Button btn_ok = new Button();
        private readonly Button btn_cancel = new Button();
        /// <summary>
        /// Same order as the list items, so item i and flowProjects[i] are the same project;
        /// FillList clears both together.
        /// </summary>
        private readonly List<Project> flowProjects = new List<Project>();
        private Project targetProject;

        public ManageFlowReferencesForm()
        {
            Text = "Manage Flow References";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(400, 240);

            clb_flowProjects.CheckOnClick = true;
            clb_flowProjects.SetBounds(12, 12, 376, 180);
            clb_flowProjects.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btn_ok.Text = "OK";
            btn_ok.SetBounds(232, 204, 75, 23);
            btn_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // OK has no DialogResult of its own, so the references are changed before the handler
            // closes the form.
            btn_ok.Click += btn_ok_Click;
            btn_cancel.Text = "Cancel";
            btn_cancel.DialogResult = DialogResult.Cancel;
            btn_cancel.SetBounds(313, 204, 75, 23);
            btn_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            Controls.AddRange(new Control[] { clb_flowProjects, btn_ok, btn_cancel });
            AcceptButton = btn_ok;
            CancelButton = btn_cancel;
        }

        public _DTE DTEInstance { get; set; }

        public Project TargetProject
        {
            get { return targetProject; }
            set
            {
                targetProject = value;
                // Rebuilt on every assignment, so a null DTEInstance at this point leaves the list
                // empty.
                FillList();
            }
        }

        private References TargetReferences
        {
            get
            {
                // Null when there is no target or its Object is not a VSProject; FindReference
                // then finds nothing and OK changes nothing.
                var vsProject = targetProject == null ? null : targetProject.Object as VSProject;
                return vsProject == null ? null : vsProject.References;
            }
        }

        /// <summary>The Flow projects of the solution other than the target, checked when referenced.</summary>
        private void FillList()
        {
            clb_flowProjects.Items.Clear();
            flowProjects.Clear();
            if (DTEInstance == null || targetProject == null)
                return;
            foreach (Project project in DTEInstance.Solution.Projects)
            {
                // The target is skipped so it cannot be offered a reference to itself.
                if (project == targetProject || !project.IsLanraDexDslProject())
                    continue;
                flowProjects.Add(project);
                clb_flowProjects.Items.Add(project.Name, FindReference(project) != null);
            }
        }

        private Reference FindReference(Project project)
        {
            var references = TargetReferences;
            if (references == null)
                return null;
            // Matches by UniqueName; references whose SourceProject is null are not project
            // references and are ignored.
            return references.Cast<Reference>().FirstOrDefault(
                r => r.SourceProject != null && r.SourceProject.UniqueName == project.UniqueName);
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            var references = TargetReferences;
            if (references != null)
            {
                for (int i = 0; i < flowProjects.Count; i++)
                {
                    // The reference is looked up again at click time, so only differences are
                    // applied: checked without a reference adds one, unchecked with one removes
                    // it, and matching states are left alone.
                    var reference = FindReference(flowProjects[i]);
                    bool isChecked = clb_flowProjects.GetItemChecked(i);
                    if (isChecked && reference == null)
                        references.AddProject(flowProjects[i]);
                    else if (!isChecked && reference != null)
                        reference.Remove();
                }
            }
            // Set even when the target has no references collection, so OK then closes without
            // changes.
            DialogResult = DialogResult.OK;
        }
    }
}
