using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Flow.VisualStudioStandIn;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Flow.FlowHost
{
	/// <summary>
	/// FlowHost &lt;project folder&gt; &lt;action&gt; [arguments]: opens the project folder (the one
	/// *.flowproj in it) in the Visual Studio stand-in with the designer packages loaded, and runs
	/// a document action, a solution explorer action, an option setting or a command:
	///   open &lt;file&gt;      opens a designer document (its document data and view)
	///   validate &lt;file&gt;  opens it and runs the designer's Validate command on it
	///   save &lt;file&gt;      opens it and saves it
	///   rename &lt;item&gt; &lt;new name&gt;, remove &lt;item&gt;, rename-project &lt;new name&gt;
	///                   renames or removes (from the project; the file stays) a project item, or renames
	///                   the project, as the solution explorer does
	///   option &lt;page&gt; &lt;property&gt; &lt;value&gt;  sets a value of a package's option page (Tools > Options,
	///                   pages FirmwareParser and Options), kept for the next runs
	///   &lt;command name&gt; [--select &lt;item&gt;] [answers]  runs a package command (the names are printed
	///                   when none is given) on the project, or on the item selected as in the solution
	///                   explorer; what it left open or changed is saved, as on leaving Visual Studio with
	///                   Yes to saving
	/// Answers after the arguments answer the dialogs an action shows, in order (see DialogAnswers).
	/// It prints what it did, the output window and the error list, and waits for the programs a command
	/// started. Exit code 0 when the action ran and the error list holds no error, 1 otherwise, 2 for a
	/// wrong command line or a project folder, item, option page, property or value that does not exist.
	/// </summary>
	public static class Program
	{
		/// <summary>The actions other than commands, with the number of arguments they take.</summary>
		private static readonly Dictionary<string, int> Actions = new Dictionary<string, int>
		{
			{ "open", 1 }, { "validate", 1 }, { "save", 1 }, { "rename", 2 }, { "remove", 1 }, { "rename-project", 1 }, { "option", 3 }
		};

		public static int Main(string[] args)
		{
			return Run(args, Console.Out);
		}

		public static int Run(string[] args, TextWriter output)
		{
			string action = args.Length < 2 ? null : args[1].ToLowerInvariant();
			int count;
			if (action == null || (Actions.TryGetValue(action, out count) && args.Length < 2 + count))
			{
				output.WriteLine("Usage: FlowHost <project folder> <open|validate|save> <file> [answers to its dialogs]");
				output.WriteLine("       FlowHost <project folder> rename <item> <new name> | remove <item> | rename-project <new name>");
				output.WriteLine("       FlowHost <project folder> option <page> <property> <value>");
				output.WriteLine("       FlowHost <project folder> <command> [--select <item>] [answers to its dialogs]");
				return 2;
			}
			var arguments = args.Skip(2).Take(count).ToArray();
			var answers = args.Skip(2 + count).ToList();
			bool select = !Actions.ContainsKey(action) && answers.Count > 1 && answers[0] == "--select";
			int busy = BusyPoolThreads();
			VisualStudioHost host;
			try
			{
				host = VisualStudioHost.Open(args[0]);
			}
			catch (Exception e) when (e is IOException || e is InvalidOperationException)
			{
				// A project folder that does not exist or holds no single project file.
				output.WriteLine(e.Message);
				return 2;
			}
			bool save = false;
			// The shell's message boxes are shown, so the answers reach them as they reach any other dialog.
			host.UIShell.ShowBoxes = true;
			var dialogs = new DialogAnswers(answers.Skip(select ? 2 : 0), output);
			try
			{
				host.OutputWindow.Echo = output;
				var packages = new Packages(host);
				output.WriteLine("Opened project {0} ({1} items).", host.Project.Name, host.Project.ProjectItems.Count);
				bool ran = true;
				DteProjectItem item = null;
				Type page = null;
				try
				{
					// A mistake in FlowHost's own arguments ends it as a wrong command line does.
					if (select) host.SelectFiles(answers[1]);
					if (action == "rename" || action == "remove") item = host.Item(arguments[0]);
					if (action == "option") host.OptionPages.Set(page = packages.OptionPage(arguments[0]), arguments[1], arguments[2]);
				}
				catch (Exception e) when (e is ArgumentException || e is FormatException)
				{
					output.WriteLine(e.Message);
					return 2;
				}
				switch (action)
				{
					case "open":
					case "validate":
					case "save":
						ran = RunDocumentAction(host, packages, action, arguments[0], output);
						break;
					case "rename":
						item.Name = arguments[1];
						output.WriteLine("Renamed {0} to {1}.", arguments[0], arguments[1]);
						save = true;
						break;
					case "remove":
						item.Remove();
						output.WriteLine("Removed {0} from the project.", arguments[0]);
						save = true;
						break;
					case "rename-project":
						host.Project.Name = arguments[0];
						output.WriteLine("Renamed the project to {0}.", arguments[0]);
						save = true;
						break;
					case "option":
						host.OptionPages.Store(page, arguments[1]);
						output.WriteLine("Set {0} {1} to {2}.", arguments[0], arguments[1], arguments[2]);
						break;
					default:
						ran = save = packages.RunCommand(args[1], output);
						if (!ran) output.WriteLine("Commands: " + string.Join(", ", packages.CommandNames.OrderBy(n => n)));
						break;
				}
				WaitForStartedPrograms(busy);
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
				dialogs.Dispose();
			}
		}

		/// <summary>The pool threads at work (they run, among others, the handlers of programs' Exited events).</summary>
		private static int BusyPoolThreads()
		{
			int workers, ports, maxWorkers, maxPorts;
			ThreadPool.GetMaxThreads(out maxWorkers, out maxPorts);
			ThreadPool.GetAvailableThreads(out workers, out ports);
			return maxWorkers - workers;
		}

		/// <summary>
		/// Waits, as Visual Studio stays open, until the programs the action started have ended (Linux names
		/// each process's parent in /proc/&lt;pid&gt;/stat) and no more pool threads are at work than before it.
		/// </summary>
		private static void WaitForStartedPrograms(int busyBefore)
		{
			if (!Directory.Exists("/proc")) return;
			string self = Process.GetCurrentProcess().Id.ToString();
			// Quiet for three checks in a row: an ended program's Exited handler is queued a moment after it ends.
			for (int quiet = 0; quiet < 3; )
			{
				Thread.Sleep(100);
				quiet = BusyPoolThreads() > busyBefore || Directory.GetDirectories("/proc").Any(d => Path.GetFileName(d).All(char.IsDigit) && ParentOf(d) == self) ? 0 : quiet + 1;
			}
		}

		/// <summary>The parent of a process in /proc: the second field after the program's name in brackets.</summary>
		private static string ParentOf(string process)
		{
			try
			{
				string stat = File.ReadAllText(Path.Combine(process, "stat"));
				return stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1];
			}
			catch (IOException)
			{
				return null;
			}
		}

		private static bool RunDocumentAction(VisualStudioHost host, Packages packages, string action, string file, TextWriter output)
		{
			if (host.OpenDocument(file) == null)
			{
				output.WriteLine("{0} could not be opened.", file);
				return false;
			}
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
				packages.Validate(docData);
				output.WriteLine("Validated {0}.", file);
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
