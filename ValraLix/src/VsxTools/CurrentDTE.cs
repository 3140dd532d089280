/*
 * Finds the Visual Studio automation object of the process running this code by walking the COM
 * Running Object Table. GetCurrentDTE fetches registered monikers one at a time, matches each
 * display name against the DTE prefix and the current process id, and returns the matching object
 * or null. Instance runs this lookup once, when the type initializes, and other code reads the
 * result from there.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.VisualStudio.OLE.Interop;

namespace ValraLix.VsxTools
{
    public static class CurrentDTE
    {
        // Per "How to" doco at http://msdn.microsoft.com/en-us/library/envdte.dte.aspx
        [DllImport("ole32.dll")]
        private static extern int GetRunningObjectTable(int res, out IRunningObjectTable ROT);
        [DllImport("ole32.dll")]
        private static extern int CreateBindCtx(int res, out IBindCtx ctx);


        public static EnvDTE._DTE GetCurrentDTE()
        {
            IBindCtx bindCtx = null;
            IEnumMoniker enumMoniker = null;
            IRunningObjectTable rot = null;

            EnvDTE._DTE currentDTE = null;

            try
            {
                int retVal = 0;
                int currentProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;

                // ThrowExceptionForHR throws only for failure codes, so any return that reaches
                // the next check is success or a positive status code.
                retVal = GetRunningObjectTable((int)S_OK, out rot);
                Marshal.ThrowExceptionForHR(retVal);

                if (retVal == S_OK)
                {

                    retVal = CreateBindCtx((int)S_OK, out bindCtx);
                    Marshal.ThrowExceptionForHR(retVal);

                    rot.EnumRunning(out enumMoniker);

                    while (enumMoniker != null)
                    {
                        IMoniker[] moniker = new IMoniker[1];
                        uint numFetched = 0;

                        // At the end of the table Next returns S_FALSE, a positive code that does
                        // not throw, and sets numFetched to 0.
                        retVal = enumMoniker.Next(1, moniker, out numFetched);
                        Marshal.ThrowExceptionForHR(retVal);

                        for (uint moduleIndex = 0; moduleIndex < numFetched; ++moduleIndex)
                        {
                            string displayName = string.Empty;
                            // Display names ending in ':' plus this process id select the instance
                            // hosting the caller; for example, a name ending ':4120' matches only
                            // when the current process id is 4120.
                            moniker[moduleIndex].GetDisplayName(bindCtx, null, out displayName);

                            // if DTE was found
                            if (!string.IsNullOrEmpty(displayName) && displayName.StartsWith("!VisualStudio.DTE") && displayName.EndsWith(":" + currentProcessId.ToString()))
                            {
                                object obj = null;
                                rot.GetObject(moniker[moduleIndex], out obj);
                                if (obj != null && obj is EnvDTE.DTE)
                                    currentDTE = (EnvDTE._DTE)obj;
                            }

                            // Each fetched moniker is released whether or not it matched; the
                            // object taken from the table is held in its own variable.
                            Marshal.ReleaseComObject(moniker[moduleIndex]);
                        }

                        // Stops once the enumerator yields nothing or a match is stored, so the
                        // remaining monikers are not fetched.
                        if (numFetched < 1 || currentDTE != null)
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                // Any COM failure ends the search, and the method returns currentDTE as it stood,
                // which is null unless a match was already stored.
                Debug.Assert(false, ex.Message);
            }
            finally
            {
                if (enumMoniker != null)
                    Marshal.ReleaseComObject(enumMoniker);

                if (bindCtx != null)
                    Marshal.ReleaseComObject(bindCtx);

                if (rot != null)
                    Marshal.ReleaseComObject(rot);
            }

            return currentDTE;
        }

        /// <summary>
        /// Evaluated during type initialization, before the S_OK initializer below runs; the lookup
        /// reads S_OK at its default 0, the same value it is later given.
        /// </summary>
        public static readonly EnvDTE._DTE Instance = GetCurrentDTE();
        static readonly uint S_OK = 0;
    }
}
