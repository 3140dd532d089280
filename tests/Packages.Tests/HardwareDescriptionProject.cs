using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Flow.VisualStudioStandIn;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ValraLix.Flow.HardwareDescription;

namespace Packages.Tests
{
    /// <summary>
    /// A Flow project folder opened in the Visual Studio stand-in, with the hardware description editor
    /// registered for its files, as the host program sets it up.
    /// </summary>
    internal sealed class HardwareDescriptionProject : IDisposable
    {
        public VisualStudioHost Host { get; private set; }
        public string Folder { get; private set; }

        /// <summary>A new project folder holding the given files (name and content).</summary>
        public static HardwareDescriptionProject Create(params KeyValuePair<string, string>[] files)
        {
            string folder = Path.Combine(Path.GetTempPath(), "hwd-package-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (var file in files)
                File.WriteAllText(Path.Combine(folder, file.Key), file.Value);
            ProjectFile.Create(folder, "Node", null, null, files.Select(f => f.Key));
            var project = new HardwareDescriptionProject { Folder = folder, Host = VisualStudioHost.Open(folder) };
            var factory = new HardwareDescriptionEditorFactory(project.Host);
            foreach (var extension in new[] { ".hardware", ".hardwareinfo", ".driver", ".driverinfo" })
                project.Host.RegisterDocumentFactory(extension, factory.CreateDocData, (docData, frame) =>
                {
                    var view = factory.CreateView((ModelingDocData)docData);
                    view.Open(frame);
                    return view;
                });
            return project;
        }

        public static KeyValuePair<string, string> File_(string name, string content)
        {
            return new KeyValuePair<string, string>(name, content);
        }

        public string PathOf(string name)
        {
            return Path.Combine(Folder, name);
        }

        /// <summary>Opens a document of the project through the editor factory, as the shell does.</summary>
        public HardwareDescriptionDocData OpenDocData(string name)
        {
            var item = Host.Project.FindItem(PathOf(name));
            return (HardwareDescriptionDocData)new HardwareDescriptionEditorFactory(Host).OpenDocData(PathOf(name), Host.Project.Hierarchy, item.ItemId);
        }

        /// <summary>
        /// Opens a document of the project in its registered editor, as the shell does (document data and
        /// view, then the load); null when it cannot be loaded.
        /// </summary>
        public T Open<T>(string name) where T : ModelingDocData
        {
            return Host.OpenDocument(name) == null ? null : (T)Host.RunningDocumentTable.Find(PathOf(name)).DocData;
        }

        /// <summary>Runs a designer command on the current document, as its menu item does.</summary>
        public static void RunCommand(CommandSet commands, CommandID id)
        {
            commands.Initialize();
            var command = (DynamicStatusMenuCommand)commands.FindCommand(id);
            command.QueryStatus();
            Xunit.Assert.True(command.Visible && command.Enabled);
            command.Invoke();
        }

        public List<ErrorListEntry> Errors
        {
            get { return Host.ErrorList.Entries.Where(e => e.Category == "error").ToList(); }
        }

        public void Dispose()
        {
            Host.Dispose();
        }
    }

    internal static class HardwareDescriptionDocDataExtensions
    {
        public static HardwareDescriptionModel Model(this ModelingDocData docData)
        {
            return (HardwareDescriptionModel)docData.RootElement;
        }

        public static void Change(this ModelingDocData docData, Action change)
        {
            using (Transaction t = docData.Store.TransactionManager.BeginTransaction("change"))
            {
                change();
                t.Commit();
            }
        }

        public static void Save(this ModelingDocData docData)
        {
            int cancelled;
            string newName;
            Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(((IVsPersistDocData)docData).SaveDocData(VSSAVEFLAGS.VSSAVE_Save, out newName, out cancelled));
        }
    }

    /// <summary>Notes the dialogs (message boxes) the code shows while an action runs and answers them with a button.</summary>
    internal sealed class DialogAnswerer : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 200 };
        public List<string> Messages { get; private set; }

        public DialogAnswerer(string button)
        {
            Messages = new List<string>();
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    Messages.Add(string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)) + " " + form.Text);
                    form.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
