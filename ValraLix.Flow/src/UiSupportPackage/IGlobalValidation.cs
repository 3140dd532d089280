/*
 * Declares a COM-visible validation contract: Validate returns an int, and ClearErrorListItems
 * clears either all error list items or those for one file in a Visual Studio hierarchy.
 */
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;

namespace ValraLix.Flow.UiSupportPackage
{
    [Guid("DE1E396F-D4BE-4CC9-82FF-EA37F92429FC")]
    [ComVisible(true)]
    public interface IGlobalValidation
    {
        int Validate();
        void ClearErrorListItems(string filename, IVsHierarchy hierarchy);
        void ClearErrorListItems();
    }
}
