using System;
using System.IO;
using System.Linq;
using Flow.VisualStudioStandIn;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell.Interop;

namespace Flow.FlowHost
{
	/// <summary>
	/// FlowHost &lt;project folder&gt; &lt;command&gt; [arguments]: opens the project folder (the one
	/// *.flowproj in it) in the Visual Studio stand-in with the designer packages loaded, and runs
	/// a document action or a command:
	///   open &lt;file&gt;      opens a designer document (its document data and view)
	///   validate &lt;file&gt;  opens it and validates it, as the designer's Validate menu does
	///   save &lt;file&gt;      opens it and saves it
	///   &lt;command name&gt; [answers]  runs a package command (the names are printed when none is given);
	///                   the answers answer its dialogs in order (see DialogAnswers), and what it
	///                   left open or changed is saved, as on leaving Visual Studio with Yes to saving
	/// It prints what it did, the output window and the error list. Exit code 0 when the action ran
	/// and the error list holds no error, 1 otherwise, 2 for a wrong command line.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			return Run(args, Console.Out);
		}

		public static int Run(string[] args, TextWriter output)
		{
			if (args.Length < 2)
			{
				output.WriteLine("Usage: FlowHost <project folder> <open|validate|save> <file>");
				output.WriteLine("       FlowHost <project folder> <command> [answers to its dialogs]");
				return 2;
			}
			var host = VisualStudioHost.Open(args[0]);
			bool save = false;
			try
			{
				host.OutputWindow.Echo = output;
				var packages = new Packages(host);
				output.WriteLine("Opened project {0} ({1} items).", host.Project.Name, host.Project.ProjectItems.Count);
				bool ran;
				switch (args[1].ToLowerInvariant())
				{
					case "open":
					case "validate":
					case "save":
						if (args.Length < 3)
						{
							output.WriteLine("The action '{0}' needs a file of the project.", args[1]);
							return 2;
						}
						ran = RunDocumentAction(host, args[1].ToLowerInvariant(), args[2], output);
						break;
					default:
						using (new DialogAnswers(args.Skip(2), output))
							ran = save = packages.RunCommand(args[1], output);
						if (!ran) output.WriteLine("Commands: " + string.Join(", ", packages.CommandNames.OrderBy(n => n)));
						break;
				}
				foreach (var message in host.UIShell.Messages)
					output.WriteLine("Message box: " + message);
				var entries = host.ErrorList.Entries;
				output.WriteLine("Error list: {0} entries", entries.Count);
				foreach (var entry in entries)
					output.WriteLine("  " + entry);
				return ran && !entries.Any(e => e.Category == "error") ? 0 : 1;
			}
			finally
			{
				// The document actions save only through the save action; a command's documents are saved.
				host.Close(save);
				host.Dispose();
			}
		}

		private static bool RunDocumentAction(VisualStudioHost host, string action, string file, TextWriter output)
		{
			host.OpenDocument(file);
			var entry = host.RunningDocumentTable.Find(Path.GetFullPath(Path.Combine(host.Project.Folder, file)));
			var docData = entry.DocData as ModelingDocData;
			if (docData == null)
			{
				output.WriteLine("{0} is not a designer document.", file);
				return false;
			}
			output.WriteLine("Opened {0}: {1}, {2} elements.", file, docData.RootElement == null ? "no model" : docData.RootElement.GetType().Name,
				docData.Store == null ? 0 : docData.Store.ElementDirectory.AllElements.Count);
			if (action == "validate")
			{
				// The package's document data owns the validation controller that shows its messages.
				bool valid = Packages.ValidationControllerOf(docData).Validate(docData.GetAllElementsForValidation(), ValidationCategories.Menu);
				output.WriteLine("Validated {0}: {1}.", file, valid ? "no errors" : "errors found");
			}
			else if (action == "save")
			{
				string newName;
				int cancelled;
				host.RunningDocumentTable.NotifyOnBeforeSave(entry.Cookie);
				((IVsPersistDocData)docData).SaveDocData(VSSAVEFLAGS.VSSAVE_Save, out newName, out cancelled);
				host.RunningDocumentTable.NotifyOnAfterSave(entry.Cookie);
				output.WriteLine(cancelled == 0 ? "Saved {0}." : "Saving {0} was cancelled.", file);
				return cancelled == 0;
			}
			return true;
		}
	}
}
