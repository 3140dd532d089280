using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Flow.VisualStudioStandIn;
using Microsoft.VisualStudio.Modeling;
using ValraLix.Flow.Datastructures;
using ValraLix.Flow.DataFlow;
using Xunit;

namespace UiSupport.Tests
{
    /// <summary>
    /// A Flow project folder (a C++ project with the LanraDexDsl global) opened in the Visual Studio
    /// stand-in, as the host program opens it.
    /// </summary>
    internal sealed class FlowProject : IDisposable
    {
        public VisualStudioHost Host { get; private set; }
        public string Folder { get; private set; }

        /// <summary>A project holding the given files; a file whose content is null is left empty.</summary>
        public FlowProject(params string[] files)
        {
            Folder = Path.Combine(Path.GetTempPath(), "uisupport-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            foreach (var file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(PathOf(file)));
                if (!File.Exists(PathOf(file)))
                    File.WriteAllText(PathOf(file), "");
            }
            ProjectFile.Create(Folder, "Node", ProjectFile.CppProjectKind, new Dictionary<string, string> { { "LanraDexDsl", "1" } }, files);
            Host = VisualStudioHost.Open(Folder);
        }

        public string PathOf(string name)
        {
            return Path.Combine(Folder, name.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>The project's files, relative to its folder, sorted.</summary>
        public List<string> Items
        {
            get { return Host.Project.AllItems().Where(i => !i.IsFolder).Select(i => i.RelativePath).OrderBy(p => p).ToList(); }
        }

        /// <summary>Writes a dataflow with one code block named Filter.</summary>
        public CodeBlock SaveDataflow(string name, Store store)
        {
            DataFlowModel model;
            CodeBlock block;
            using (var t = store.TransactionManager.BeginTransaction("dataflow"))
            {
                model = new DataFlowModel(store.DefaultPartition);
                model.TriggerFlow = new TriggerFlow(store.DefaultPartition);
                block = new CodeBlock(store.DefaultPartition) { Name = "Filter" };
                model.TriggerFlow.FlowElements.Add(block);
                t.Commit();
            }
            var result = new SerializationResult();
            DataFlowSerializationHelper.Instance.SaveModel(result, model, PathOf(name));
            Assert.False(result.Failed);
            return block;
        }

        public void SaveDatastructures(string name)
        {
            using (var store = new Store(typeof(DatastructuresDomainModel)))
            {
                DatastructureModel model;
                using (var t = store.TransactionManager.BeginTransaction("datastructures"))
                {
                    model = new DatastructureModel(store.DefaultPartition);
                    t.Commit();
                }
                var result = new SerializationResult();
                DatastructuresSerializationHelper.Instance.SaveModel(result, model, PathOf(name));
                Assert.False(result.Failed);
            }
        }

        public void Dispose()
        {
            Host.Dispose();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Answers the WinForms dialogs (message boxes and forms) that an action shows, in order, through
    /// their own controls, and records their captions. A dialog beyond the answers given is cancelled
    /// and recorded all the same.
    /// </summary>
    internal static class Dialogs
    {
        public static List<string> Answer(Action action, params Action<Form>[] answers)
        {
            var captions = new List<string>();
            var queue = new Queue<Action<Form>>(answers);
            var seen = new HashSet<Form>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!form.Visible || !seen.Add(form)) continue;
                        captions.Add(form.Text);
                        if (queue.Count > 0) queue.Dequeue()(form);
                        else form.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
                action();
            }
            return captions;
        }

        /// <summary>Clicks the button with this text.</summary>
        public static Action<Form> Click(string text)
        {
            return form => Buttons(form).First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>Types the text into the dialog's text box and clicks OK.</summary>
        public static Action<Form> Type(string text)
        {
            return form =>
            {
                form.Controls.OfType<TextBox>().Single().Text = text;
                Click("OK")(form);
            };
        }

        public static IEnumerable<Button> Buttons(Control control)
        {
            return control.Controls.OfType<Button>().Concat(control.Controls.Cast<Control>().SelectMany(Buttons));
        }
    }
}
