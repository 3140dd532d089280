// Stand-in for Visual Studio (host program): the activity log. The entries are kept in memory.
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Flow.VisualStudioStandIn
{
    /// <summary>The activity log: each entry as "source: description" (with its path, when given).</summary>
    public sealed class ActivityLogService : IVsActivityLog
    {
        private readonly List<string> entries = new List<string>();

        public IList<string> Entries { get { return entries.AsReadOnly(); } }

        private int Add(string source, string description, string path = null)
        {
            entries.Add(source + ": " + description + (path == null ? "" : " (" + path + ")"));
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The entry type, GUID and HRESULT are dropped and every call is kept in memory in this
        /// stub, while Visual Studio's activity log records the GUID and HRESULT with each entry.
        /// </summary>
        public int LogEntry(uint actType, string pszSource, string pszDescription) { return Add(pszSource, pszDescription); }
        public int LogEntryGuid(uint actType, string pszSource, string pszDescription, Guid guid) { return Add(pszSource, pszDescription); }
        public int LogEntryHr(uint actType, string pszSource, string pszDescription, int hr) { return Add(pszSource, pszDescription); }
        public int LogEntryGuidHr(uint actType, string pszSource, string pszDescription, Guid guid, int hr) { return Add(pszSource, pszDescription); }
        public int LogEntryPath(uint actType, string pszSource, string pszDescription, string pszPath) { return Add(pszSource, pszDescription, pszPath); }
        public int LogEntryGuidPath(uint actType, string pszSource, string pszDescription, Guid guid, string pszPath) { return Add(pszSource, pszDescription, pszPath); }
        public int LogEntryHrPath(uint actType, string pszSource, string pszDescription, int hr, string pszPath) { return Add(pszSource, pszDescription, pszPath); }
        public int LogEntryGuidHrPath(uint actType, string pszSource, string pszDescription, Guid guid, int hr, string pszPath) { return Add(pszSource, pszDescription, pszPath); }
    }
}
