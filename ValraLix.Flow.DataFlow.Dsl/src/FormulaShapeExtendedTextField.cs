/*
 * A text field for formula shapes that, while its in-place editor is open, sizes the editor to the
 * shape and shows a tooltip with the data type of the typed text. OnBeginEdit stores the formula,
 * the editor TextBox and a new ToolTip in fields. Each key release then calls UpdateToolTipWindow,
 * which does nothing unless all three are set. OnEndEdit hides the tooltip and clears the fields.
 */
using System;

namespace ValraLix.Flow.DataFlow
{
    using System;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using ValraLix.Flow.DataTypes;
    using Microsoft.VisualStudio.Modeling.Diagrams;

    /// <summary>
    /// Adds a tooltip showing the formula's data type to the in-place editor of
    /// the TextField.
    /// </summary>
    internal class FormulaShapeExtendedTextField : TextField
    {
        /// <summary>
        /// These fields are set only between OnBeginEdit and OnEndEdit and are null outside an
        /// edit.
        /// </summary>
        ToolTip _toolTip;
        Formula _currentFormula;
        TextBox _inPlaceEditorTextBox;
        /// <summary>
        /// Initializes a new instance of the FormulaShapeExtendedTextField class.
        /// </summary>
        public FormulaShapeExtendedTextField(string fieldName)
            : base(fieldName)
        {
        }

        /// <summary>
        /// Initialize the in-place editor and its tooltip.
        /// </summary>
        protected override void OnBeginEdit(DiagramItemEventArgs e)
        {
            _currentFormula = e.DiagramItem.Shape.ModelElement as Formula;

            _inPlaceEditorTextBox = GetActiveInPlaceEditor(e.DiagramItem.Shape, e.DiagramClientView) as TextBox;

            // If the active editor is not a TextBox, no tooltip is created, so UpdateToolTipWindow
            // returns early for the whole edit.
            if (_inPlaceEditorTextBox != null)
            {
                using (System.Drawing.Graphics textBoxGraphics = _inPlaceEditorTextBox.CreateGraphics())
                {
                    // The shape size is multiplied by the screen DPI to get pixels, so a width of
                    // 1.5 at 96 DPI gives 144 pixels.
                    double w = e.DiagramItem.Shape.GeometryBoundingBox.Width;
                    double h = e.DiagramItem.Shape.GeometryBoundingBox.Height;
                    _inPlaceEditorTextBox.Multiline = true;
                    _inPlaceEditorTextBox.Width = Convert.ToInt32(textBoxGraphics.DpiX * w);
                    _inPlaceEditorTextBox.Height = Convert.ToInt32(textBoxGraphics.DpiY * h);
                    _inPlaceEditorTextBox.TextAlign = HorizontalAlignment.Center;
                }

                // Refreshing on every key release keeps the shown type in step with the text as it
                // is typed.
                _inPlaceEditorTextBox.KeyUp += new KeyEventHandler(tb_KeyUp);

                _toolTip = new ToolTip();
                _toolTip.ShowAlways = true;
                _toolTip.UseAnimation = false;
                _toolTip.UseFading = false;

                UpdateToolTipWindow();
            }

            base.OnBeginEdit(e);
        }

        /// <summary>
        /// Clean up references.
        /// </summary>
        protected override void OnEndEdit(DiagramItemEventArgs e)
        {
            // The tooltip is null when the editor was not a TextBox, so it is hidden only if it
            // was created.
            if (_toolTip != null)
                _toolTip.Hide(_inPlaceEditorTextBox);
            _toolTip = null;
            _inPlaceEditorTextBox = null;
            _currentFormula = null;
            base.OnEndEdit(e);
        }

        void tb_KeyUp(object sender, KeyEventArgs e)
        {
            UpdateToolTipWindow();
        }

        void UpdateToolTipWindow()
        {
            if (_currentFormula == null)
                return;

            if (_inPlaceEditorTextBox == null)
                return;

            if (_toolTip == null)
                return;

            // The type stays "Unknown" if parsing or type mapping throws; the exception is only
            // written to debug output.
            string type = "Unknown";
            try
            {
                var parsedTextInTextBox = _currentFormula.ParseFormulaHelper(_inPlaceEditorTextBox.Text);
                var evaluatedText = new DataTypeString(parsedTextInTextBox);
                var dataType = evaluatedText.AsDslType(_currentFormula.Store);
                type = dataType.ToString();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }


            string note = Environment.NewLine + Environment.NewLine + "Please note: text must be enclosed by \"quotation marks\"";
            string tooltip = "Data type of the formula: " + type + note;
            // The tooltip sits 10 pixels in from the editor's left edge and 15 pixels below its
            // bottom edge.
            _toolTip.Show(tooltip, _inPlaceEditorTextBox, 10, _inPlaceEditorTextBox.Height + 15);
        }
    }
}
