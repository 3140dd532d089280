// Stand-in for WPF's PresentationFramework (runtime only): the application object. The shell's
// ThreadHelper finds the main thread through Application.Current's dispatcher.
using System.Reflection;
using System.Windows.Threading;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]

namespace System.Windows
{
	/// <summary>
	/// The application of the process. There is no message loop here: the one application is made on
	/// first use, bound to the dispatcher of the thread that asks first (the host's main thread).
	/// </summary>
	public class Application : DispatcherObject
	{
		private static readonly object sync = new object();
		private static Application current;

		public static Application Current
		{
			get
			{
				lock (sync)
				{
					if (current == null)
						current = new Application();
					return current;
				}
			}
		}
	}
}
