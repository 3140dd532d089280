// Stand-in for DiveDeeper.VsxLibrary.Core (output window panes), written from its callers, over the
// output window of the Visual Studio stand-in.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Flow.VisualStudioStandIn;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace DiveDeeper.VsxLibrary.Core
{
    /// <summary>Names the pane a definition describes.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class PaneNameAttribute : Attribute
    {
        public PaneNameAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    /// <summary>Whether the pane may be written from any thread.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ThreadSafeAttribute : Attribute
    {
        public ThreadSafeAttribute(bool value) { Value = value; }
        public bool Value { get; private set; }
    }

    /// <summary>Whether the pane is visible when created.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class InitiallyVisibleAttribute : Attribute
    {
        public InitiallyVisibleAttribute(bool value) { Value = value; }
        public bool Value { get; private set; }
    }

    /// <summary>
    /// Base of a pane definition: a class whose Guid attribute identifies the pane and whose PaneName,
    /// ThreadSafe and InitiallyVisible attributes describe it.
    /// </summary>
    public abstract class OutputPaneDefinition
    {
    }

    public static class OutputWindow
    {
        /// <summary>
        /// Creates the pane a definition type describes (or finds it when it exists) in the output
        /// window of the running host.
        /// </summary>
        public static OutputWindowPane CreatePane(Type paneDefinition)
        {
            if (!typeof(OutputPaneDefinition).IsAssignableFrom(paneDefinition))
                throw new ArgumentException("Not an output pane definition: " + paneDefinition.FullName);
            var host = VisualStudioHost.Current;
            if (host == null)
                throw new InvalidOperationException("No host is running.");
            var window = (IVsOutputWindow)host.GetService(typeof(SVsOutputWindow));

            Guid guid = paneDefinition.GUID;
            var name = Attribute<PaneNameAttribute>(paneDefinition);
            var visible = Attribute<InitiallyVisibleAttribute>(paneDefinition);
            var threadSafe = Attribute<ThreadSafeAttribute>(paneDefinition);

            IVsOutputWindowPane pane;
            if (window.GetPane(ref guid, out pane) != VSConstants.S_OK || pane == null)
            {
                ErrorHandler.ThrowOnFailure(window.CreatePane(ref guid, name != null ? name.Name : paneDefinition.Name, visible != null && visible.Value ? 1 : 0, 0));
                ErrorHandler.ThrowOnFailure(window.GetPane(ref guid, out pane));
            }
            return new OutputWindowPane(pane, threadSafe != null && threadSafe.Value);
        }

        private static T Attribute<T>(Type type) where T : Attribute
        {
            return type.GetCustomAttributes(typeof(T), false).Cast<T>().FirstOrDefault();
        }
    }

    /// <summary>A pane of the output window, written with format strings.</summary>
    public class OutputWindowPane
    {
        private readonly IVsOutputWindowPane pane;
        private readonly bool threadSafe;

        internal OutputWindowPane(IVsOutputWindowPane pane, bool threadSafe)
        {
            this.pane = pane;
            this.threadSafe = threadSafe;
        }

        public void Activate()
        {
            pane.Activate();
        }

        public void Clear()
        {
            pane.Clear();
        }

        public void Write(string format, params object[] args)
        {
            Output(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        public void WriteLine(string format, params object[] args)
        {
            Output((args == null || args.Length == 0 ? format : string.Format(format, args)) + Environment.NewLine);
        }

        private void Output(string text)
        {
            if (threadSafe) pane.OutputStringThreadSafe(text);
            else pane.OutputString(text);
        }
    }
}
