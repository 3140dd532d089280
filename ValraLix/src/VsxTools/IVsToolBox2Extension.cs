/*
 * Reaches Visual Studio services through the automation object that CurrentDTE finds, and lists
 * toolbox tabs and the items in a tab. ServiceProvider.GetService casts that object to the OLE
 * service provider interface and wraps it in the shell's managed provider. The toolbox extensions
 * turn the COM enumerators into lazy sequences.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;

namespace ValraLix.VsxTools
{
    public class ServiceProvider
    {
        public static object GetService(Type serviceType)
        {
            var dte = CurrentDTE.Instance;
            Debug.Assert(!(dte == null), "EnvDTE not found");

            // Returns null when no automation object was found for this process, leaving callers
            // to handle the missing service.
            if (dte == null)
                return null;


            Microsoft.VisualStudio.OLE.Interop.IServiceProvider oleServiceProvider = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)dte;
            Microsoft.VisualStudio.Shell.ServiceProvider serviceProvider = new Microsoft.VisualStudio.Shell.ServiceProvider(oleServiceProvider);

            var toolbox = serviceProvider.GetService(serviceType);
            return toolbox;
        }
    }
    public static class IVsToolbox2Extensions
    {

        public static IEnumerable<string> GetTabs(this IVsToolbox2 toolbox)
        {
            IEnumToolboxTabs enumerator = null;
            // As an iterator body, EnumTabs runs only when the sequence is first enumerated, and
            // again on each new enumeration.
            toolbox.EnumTabs(out enumerator);

            uint fetched = 1;
            var tabArray = new string[1];
            // Fetches one tab per call into a reused one-element array and ends when Next reports
            // that none were fetched.
            while (fetched > 0)
            {
                enumerator.Next(1, tabArray, out fetched);
                if (fetched == 0)
                    break;

                yield return tabArray[0];
            }
        }


        public static IEnumerable<IDataObject> GetItems(this IVsToolbox2 toolbox, string tab)
        {
            IEnumToolboxItems enumerator = null;
            // Same one-at-a-time pattern as GetTabs; the tab argument selects whose items are
            // listed.
            toolbox.EnumItems(tab, out enumerator);

            uint fetched = 1;
            var itemArray = new IDataObject[1];
            while (fetched > 0)
            {
                enumerator.Next(1, itemArray, out fetched);
                if (fetched == 0)
                    break;

                yield return itemArray[0];
            }
        }
    }
}
