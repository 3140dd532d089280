using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Flow.VisualStudioStandIn;
using Xunit;

// FlowHost answers dialogs through Application.OpenForms, which all tests share.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Flow.FlowHost.Tests
{
    /// <summary>A folder for Flow projects (C++ projects with the LanraDexDsl global) that FlowHost runs on.</summary>
    public abstract class FlowHostProject : IDisposable
    {
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "FlowHostTests-" + Guid.NewGuid().ToString("N"));

        /// <summary>Writes the project file Node.flowproj, with these items, into the folder (or a folder below it).</summary>
        protected void CreateProject(string folder, params string[] items)
        {
            Directory.CreateDirectory(Path.Combine(dir, folder));
            ProjectFile.Create(Path.Combine(dir, folder), "Node", ProjectFile.CppProjectKind, new Dictionary<string, string> { { "LanraDexDsl", "1" } }, items);
        }

        protected string PathOf(string name)
        {
            return Path.Combine(dir, name);
        }

        /// <summary>The items of the project file in the folder.</summary>
        protected List<string> Items(string folder = "")
        {
            return ProjectFile.Load(ProjectFile.Find(Path.Combine(dir, folder))).Items.OrderBy(i => i, StringComparer.Ordinal).ToList();
        }

        /// <summary>Runs FlowHost on the project in the folder, as from its command line; returns what it printed.</summary>
        protected string RunIn(string folder, int? expectedExitCode, params string[] args)
        {
            var output = new StringWriter();
            int exitCode = Program.Run(new[] { Path.Combine(dir, folder) }.Concat(args).ToArray(), output);
            Assert.True(expectedExitCode == null || expectedExitCode == exitCode, output.ToString());
            return output.ToString();
        }

        protected string Run(int? expectedExitCode, params string[] args)
        {
            return RunIn("", expectedExitCode, args);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }
    }
}
