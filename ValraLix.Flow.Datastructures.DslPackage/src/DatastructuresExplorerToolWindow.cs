using System;
using System.Runtime.InteropServices;

namespace ValraLix.Flow.Datastructures
{
	// Note: The Visual Studio ToolWindow that is shown when the user selects View->Model Explorer is the DatastructuresExplorerToolWindow class.
	
	/// <summary>
	/// This is the class that implements the tool window.
	/// </summary>
	[Guid(Constants.DatastructuresModelExplorerToolWindowId)]
	internal class DatastructuresExplorerToolWindow : DatastructuresExplorerToolWindowBase
	{
		/// <summary>
		/// Constructor.  Called by the designer runtime code.
		/// </summary>
		/// <param name="serviceProvider">IServiceProvider.  Used to host services.</param>
		public DatastructuresExplorerToolWindow(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
	}	
}
