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
	/// No, or else Cancel. A dialog that is still open once a dialog shown over it has closed (a file
	/// dialog after its "does not exist" box) is answered again, with the next answer or Cancel. Each
	/// dialog is printed.
	/// </summary>
	internal sealed class DialogAnswers : IDisposable
	{
		private readonly Queue<string> answers;
		private readonly TextWriter output;
		// The dialogs answered, each with the dialogs that were open under it; and those answered before.
		private readonly Dictionary<Form, Form[]> answered = new Dictionary<Form, Form[]>();
		private readonly HashSet<Form> answeredBefore = new HashSet<Form>();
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
			var open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
			foreach (var closed in answered.Keys.Except(open).ToList())
			{
				Form[] under;
				if (answered.TryGetValue(closed, out under))
					foreach (var form in under) answered.Remove(form);
				answered.Remove(closed);
			}
			foreach (var form in open.Where(f => !answered.ContainsKey(f)))
			{
				answered[form] = open.Where(f => f != form).ToArray();
				// A message box keeps its text in a field of its own form.
				var textField = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				output.WriteLine("Dialog '{0}'{1}", form.Text, textField == null ? "" : ": " + ((string)textField.GetValue(form)).Replace("\n", " "));
				var buttons = Buttons(form).ToList();
				Button ButtonOf(string text) => buttons.FirstOrDefault(b => string.Equals(Caption(b), text, StringComparison.OrdinalIgnoreCase));
				var textBox = form.Controls.OfType<TextBox>().FirstOrDefault();
				bool again = !answeredBefore.Add(form);
				string answer = answers.Count > 0 ? answers.Dequeue() : null;
				if (answer != null && textBox != null)
				{
					textBox.Text = answer;
					answer = "OK";
				}
				else if (answer != null && ButtonOf(answer) == null)
					answer = AnswerWithFiles(form, answer.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
				var button = answer != null
					? ButtonOf(answer)
					: (again ? new[] { "Cancel" } : new[] { "OK", "No", "Cancel" }).Select(ButtonOf).FirstOrDefault(b => b != null);
				output.WriteLine("  answered: " + (button == null ? "Cancel" : Caption(button)));
				// Clicked once this answering is over, so that a dialog the click shows is answered too.
				if (button != null) form.BeginInvoke(new Action(button.PerformClick));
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

		/// <summary>A button's text without its access key mark.</summary>
		private static string Caption(Button button)
		{
			return button.Text.Replace("&", "");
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
