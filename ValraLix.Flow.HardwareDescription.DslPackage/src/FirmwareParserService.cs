/*
 * Rebuilds an open hardware or driver description model from firmware C sources. It checks the
 * configured doxygen path, opens the item, lets the user pick source files and runs FirmwareParser
 * on them, copying every parser message into the shared error list. Any error-priority message
 * stops the run before the model is touched. Otherwise ModelCreator clears the model and fills it
 * from the parsed CodeDescription. The file is then offered a rename if its extension doesn't
 * match whether the result is hardware or driver, and the model is validated.
 */
using System;
using System.Diagnostics;
using System.Linq;
using ValraLix.Flow.Firmwareparser;
using ValraLix.VsxTools;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ValraLix.Flow.HardwareDescription
{
	class FirmwareParserService : SFirmwareParser, IFirmwareParser
	{
		/// <summary>
		/// Pairs of description and pattern give four filter entries: C and header files together,
		/// only .c, only .h, and all files.
		/// </summary>
		private const string FileFilterCode = "*.c;*.h|*.c;*.h|*.c|*.c|*.h|*.h|*.*|*.*";
		private readonly IServiceProvider serviceProvider;
		private readonly ErrorListProvider errorList;
		private readonly FirmwareParserOptionPage optionPage;

		/// <summary>
		/// The option page may be null, which leaves the doxygen path empty so the check below
		/// fails; the error list is shared with the package.
		/// </summary>
		internal FirmwareParserService(IServiceProvider serviceProvider, FirmwareParserOptionPage optionPage, ErrorListProvider errorList)
		{
			this.serviceProvider = serviceProvider;
			this.errorList = errorList;
			this.optionPage = optionPage;
		}

		public void ParseFirmwareCommandInvoke(ProjectItem projectItem)
		{
			// The first file name of the item is used both for the extension check and as the key
			// for finding its document data in the running document table.
			string filename = projectItem.get_FileNames(0);
			if (!(filename.EndsWith("." + Constants.DesignerFileExtensionHardwareDescription, StringComparison.InvariantCultureIgnoreCase)
				|| filename.EndsWith("." + Constants.DesignerFileExtensionDriverDescription, StringComparison.InvariantCultureIgnoreCase))
				)
				return; // not a hardware or driver description file; should not happen
	
	
			string doxygenPath = "";
				if (optionPage != null)
					doxygenPath = optionPage.DoxygenExecutable;
			// An empty path fails File.Exists, so a missing option page ends here; the extension
			// test is case-sensitive, so a path ending in ".EXE" is also rejected.
			if (!System.IO.File.Exists(doxygenPath) || !doxygenPath.EndsWith(".exe"))
			{
				System.Windows.Forms.MessageBox.Show("Cannot find doxygen.exe. Please check the settings at Tools -> Options... -> Hardware Description -> Firmware Parser.");
				return;
			}

			// Opening and activating the item loads it in the designer, so the running document
			// table lookup below can return its HardwareDescriptionDocData, whose root element is
			// rebuilt later.
			var i = projectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
			i.Activate();
			var runningdoctable = serviceProvider.GetService(typeof(IVsRunningDocumentTable)) as IVsRunningDocumentTable;
			Debug.Assert(runningdoctable != null, "IVsRunningDocumentTable");
			var model = runningdoctable.GetDocDataForOpenDocument(filename) as HardwareDescriptionDocData;
			Debug.Assert(model != null, "HardwareDescriptionDocData");

			// Several files can be chosen; all of them go to the parser and to ModelCreator
			// together.
			System.Windows.Forms.OpenFileDialog chooseFile = new System.Windows.Forms.OpenFileDialog();
			chooseFile.Multiselect = true;
			chooseFile.Filter = FileFilterCode;
			System.Windows.Forms.DialogResult result = chooseFile.ShowDialog();
			// Cancelling returns before the error list is cleared, so the model and earlier
			// messages stay as they were.
			if (result != System.Windows.Forms.DialogResult.OK)
				return;

			// Clearing first means the list shows only the messages of this run, from both the
			// parser and ModelCreator.
			errorList.Tasks.Clear();
			errorList.Refresh();

			CodeDescription code;
			// The parser is disposed when this block ends; only the CodeDescription it produced is
			// used after that.
			using (var fp = new FirmwareParser())
			{
				fp.DoxygenExecutable = doxygenPath;
				fp.Parse(chooseFile.FileNames);
				code = fp.GetCodeDescription();

				if (fp.Messages.Count > 0)
				{
					foreach (var x in fp.Messages)
					{
						Microsoft.VisualStudio.Shell.TaskListItem t = new Microsoft.VisualStudio.Shell.TaskListItem();
						t.Text = x.Text;
						t.Document = x.File;
						t.Line = x.Line;
						t.Column = 0;
						// Priorities outside these three keep the TaskListItem's default priority.
						switch (x.Priority)
						{
							case ParsingMessagePriority.Information:
								t.Priority = TaskPriority.Low;
								break;
							case ParsingMessagePriority.Warning:
								t.Priority = TaskPriority.Normal;
								break;
							case ParsingMessagePriority.Error:
								t.Priority = TaskPriority.High;
								break;
						}
						errorList.Tasks.Add(t);
					}
					errorList.Refresh();
					errorList.Show();

					// Only error-priority messages abort; warnings and information are listed and
					// the model is still rebuilt, and on abort ClearModel has not yet run.
					if (fp.Messages.Any(m => m.Priority == ParsingMessagePriority.Error))
					{
						System.Windows.Forms.MessageBox.Show(
							"There were errors parsing the file. The errors are shown in the error list. A new model could not be created and the current model was not changed.", 
							"Parsing errors", 
							System.Windows.Forms.MessageBoxButtons.OK, 
							System.Windows.Forms.MessageBoxIcon.Warning);
						return;
					}
				}
			}

			HardwareDescriptionModel hwModel = (HardwareDescriptionModel)model.RootElement;
			ModelCreator mc = new ModelCreator(code, chooseFile.FileNames, hwModel);
			// Clearing before creating replaces the model's content instead of merging the new
			// elements into the old ones.
			mc.ClearModel();
			mc.CreateModelElements();
			// ModelCreator messages are plain strings with no file or line, so they become
			// low-priority tasks with text only.
			if (mc.Messages.Count > 0)
			{
				foreach (var x in mc.Messages)
				{
					Microsoft.VisualStudio.Shell.TaskListItem t = new Microsoft.VisualStudio.Shell.TaskListItem();
					t.Priority = TaskPriority.Low;
					t.Text = x;
					errorList.Tasks.Add(t);
				}
				errorList.Refresh();
				errorList.Show();
			}
			// Example: parsing driver firmware into Board.hardware gives fileIsHardware true and
			// modelIsHardware false, so a rename to Board.driver is proposed.
			bool fileIsHardware = projectItem.get_FileNames(0).EndsWith("." + Constants.DesignerFileExtensionHardwareDescription, StringComparison.InvariantCultureIgnoreCase);
			bool modelIsHardware = !mc.IsDriver();
			if (fileIsHardware != modelIsHardware)
			{
				// rename file
				string extension = ("." + (modelIsHardware ? Constants.DesignerFileExtensionHardwareDescription : Constants.DesignerFileExtensionDriverDescription));
				// ChangeExtension swaps only the last extension, and GetFileName drops the folder
				// because projectItem.Name takes a bare name.
				string newFilename = System.IO.Path.GetFileName(System.IO.Path.ChangeExtension(filename, extension));
				string modelRealName = modelIsHardware ? "Hardware" : "Driver";
				string message = String.Format("You parsed the firmware of a {0} into a {1} file. The file will be renamed to '{2}'.", modelRealName, System.IO.Path.GetExtension(filename), newFilename);
				// Cancel keeps the old extension, but the model content has already been rebuilt.
				if (System.Windows.Forms.MessageBox.Show(message, "Rename Model", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.OK)
					projectItem.Name = newFilename;
			}

			Microsoft.VisualStudio.Modeling.Validation.ValidationController validator = model.ValidationController;
			// Running the Open validation category over the whole store reports problems in the
			// rebuilt model as if the file had just been opened.
			validator.Validate(model.Store, global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open);
		}
	}
}
