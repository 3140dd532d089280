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
	/// A dialog beyond the answers gets OK, or else No, or else Cancel. Each dialog is printed.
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
				var button = answer != null
					? buttons.FirstOrDefault(b => string.Equals(b.Text.Replace("&", ""), answer, StringComparison.OrdinalIgnoreCase))
					: new[] { "OK", "No", "Cancel" }.Select(t => buttons.FirstOrDefault(b => b.Text.Replace("&", "") == t)).FirstOrDefault(b => b != null);
				output.WriteLine("  answered: " + (button == null ? "Cancel" : button.Text.Replace("&", "")));
				if (button != null) button.PerformClick();
				else form.DialogResult = DialogResult.Cancel;
			}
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
