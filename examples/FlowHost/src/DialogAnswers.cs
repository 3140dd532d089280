using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Flow.FlowHost
{
	/// <summary>
	/// Answers the dialogs a command shows (its WinForms forms and message boxes) through their own
	/// controls, as the user would, with the answers of the command line in order: a dialog with a text
	/// box gets the answer typed and OK clicked, any other dialog gets the button of that text clicked.
	/// An answer that names no button gives files, separated by ';': a file dialog gets them (relative to
	/// the current folder) in its file name box and Open clicked; the project file tree of a dialog gets
	/// them (relative to the project) ticked and OK clicked. A dialog beyond the answers gets OK, or else
	/// No, or else Cancel. Each dialog is printed.
	/// </summary>
	internal sealed class DialogAnswers : IDisposable
	{
		private readonly Queue<string> answers;
		private readonly TextWriter output;
		private readonly HashSet<Form> seen = new HashSet<Form>();
		private readonly Timer timer = new Timer { Interval = 50 };

		public DialogAnswers(IEnumerable<string> answers, TextWriter output)
		{
			this.answers = new Queue<string>(answers);
			this.output = output;
			timer.Tick += delegate { Answer(); };
			timer.Start();
		}

		private void Answer()
		{
			foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList())
			{
				// A message box keeps its text in a field of its own form.
				var textField = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				output.WriteLine("Dialog '{0}'{1}", form.Text, textField == null ? "" : ": " + ((string)textField.GetValue(form)).Replace("\n", " "));
				var buttons = Buttons(form).ToList();
				var textBox = form.Controls.OfType<TextBox>().FirstOrDefault();
				string answer = answers.Count > 0 ? answers.Dequeue() : null;
				if (answer != null && textBox != null)
				{
					textBox.Text = answer;
					answer = "OK";
				}
				else if (answer != null && !buttons.Any(b => string.Equals(b.Text.Replace("&", ""), answer, StringComparison.OrdinalIgnoreCase)))
					answer = AnswerWithFiles(form, answer.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
				var button = answer != null
					? buttons.FirstOrDefault(b => string.Equals(b.Text.Replace("&", ""), answer, StringComparison.OrdinalIgnoreCase))
					: new[] { "OK", "No", "Cancel" }.Select(t => buttons.FirstOrDefault(b => b.Text.Replace("&", "") == t)).FirstOrDefault(b => b != null);
				output.WriteLine("  answered: " + (button == null ? "Cancel" : button.Text.Replace("&", "")));
				if (button != null) button.PerformClick();
				else form.DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>Puts the files into a file dialog or ticks them in a project file tree; returns the button to click then.</summary>
		private static string AnswerWithFiles(Form form, string[] files)
		{
			// The file name box of a file dialog (its other boxes are lists to pick from).
			var fileNameBox = form.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
			if (fileNameBox != null)
			{
				fileNameBox.Text = string.Join(" ", files.Select(f => "\"" + Path.GetFullPath(f) + "\""));
				return "Open";
			}
			var tree = form.Controls.OfType<TreeView>().FirstOrDefault(t => t.CheckBoxes);
			if (tree != null)
				foreach (TreeNode project in tree.Nodes)
					foreach (var node in Nodes(project.Nodes))
						node.Checked |= files.Any(f => string.Equals(f.Replace('/', '\\'), node.FullPath.Substring(project.Text.Length + 1), StringComparison.OrdinalIgnoreCase));
			return "OK";
		}

		private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
		{
			return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
		}

		private static IEnumerable<Button> Buttons(Control control)
		{
			return control.Controls.OfType<Button>().Concat(control.Controls.Cast<Control>().SelectMany(Buttons));
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}
}
