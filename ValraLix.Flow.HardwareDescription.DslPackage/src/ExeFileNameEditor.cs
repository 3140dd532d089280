/*
 * Property-grid file name editor whose open dialog lists .exe files first and offers all files as
 * the other filter.
 */
using System.Windows.Forms;

namespace ValraLix.Flow.HardwareDescription
{
    public class ExeFileNameEditor : System.Windows.Forms.Design.FileNameEditor
    {
        protected override void InitializeDialog(OpenFileDialog openFileDialog)
        {
            base.InitializeDialog(openFileDialog);
            openFileDialog.Filter = "*.exe|*.exe|*.*|*.*";
        }
    }
}
