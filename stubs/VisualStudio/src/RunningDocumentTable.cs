// Stand-in for Visual Studio (host program): the running document table (IVsRunningDocumentTable),
// the table of the documents open in the stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Flow.VisualStudioStandIn
{
    /// <summary>One open document: its moniker (full path), owner and document data.</summary>
    public class RdtEntry
    {
        internal RdtEntry() { }

        public uint Cookie { get; internal set; }
        public string Moniker { get; internal set; }
        public IVsHierarchy Hierarchy { get; internal set; }
        public uint ItemId { get; internal set; }
        public object DocData { get; internal set; }
        public uint Flags { get; internal set; }
        public uint ReadLocks { get; internal set; }
        public uint EditLocks { get; internal set; }
        internal DteDocument Document { get; set; }
        internal WindowFrame Frame { get; set; }

        public bool IsDirty
        {
            get
            {
                var persist = DocData as IVsPersistDocData;
                int dirty = 0;
                if (persist != null) persist.IsDocDataDirty(out dirty);
                return dirty != 0;
            }
        }

        /// <summary>Saves the document data to its file.</summary>
        public void Save()
        {
            var persist = DocData as IVsPersistDocData;
            if (persist == null) return;
            string newName;
            int cancelled;
            ErrorHandler.ThrowOnFailure(persist.SaveDocData(VSSAVEFLAGS.VSSAVE_Save, out newName, out cancelled));
        }
    }

    public partial class RunningDocumentTable : IVsRunningDocumentTable
    {
        private readonly List<RdtEntry> entries = new List<RdtEntry>();
        private readonly Dictionary<uint, IVsRunningDocTableEvents> sinks = new Dictionary<uint, IVsRunningDocTableEvents>();
        private uint nextCookie = 1;
        private uint nextSinkCookie = 1;
        private uint nextLockHolderCookie = 1;

        public IEnumerable<RdtEntry> Entries { get { return entries.ToList(); } }

        public RdtEntry Find(string moniker)
        {
            string full = Normalize(moniker);
            return entries.FirstOrDefault(e => string.Equals(e.Moniker, full, StringComparison.OrdinalIgnoreCase));
        }

        public RdtEntry Find(uint cookie)
        {
            return entries.FirstOrDefault(e => e.Cookie == cookie);
        }

        private static string Normalize(string moniker)
        {
            try { return Path.IsPathRooted(moniker) ? Path.GetFullPath(moniker) : moniker; }
            catch (ArgumentException) { return moniker; }
        }

        private void Raise(Action<IVsRunningDocTableEvents> call)
        {
            foreach (var sink in sinks.Values.ToList())
                call(sink);
        }

        private void AddLock(RdtEntry entry, uint lockType)
        {
            if ((lockType & (uint)_VSRDTFLAGS.RDT_EditLock) != 0) entry.EditLocks++;
            if ((lockType & (uint)_VSRDTFLAGS.RDT_ReadLock) != 0) entry.ReadLocks++;
        }

        public int RegisterAndLockDocument(uint grfRDTLockType, string pszMkDocument, IVsHierarchy pHier, uint itemid, IntPtr punkDocData, out uint pdwCookie)
        {
            var existing = Find(pszMkDocument);
            if (existing != null)
            {
                AddLock(existing, grfRDTLockType);
                pdwCookie = existing.Cookie;
                return VSConstants.S_OK;
            }
            var docData = Marshal.GetObjectForIUnknown(punkDocData);
            return Register(grfRDTLockType, pszMkDocument, pHier, itemid, docData, out pdwCookie);
        }

        /// <summary>Registers document data given as an object (the stand-in's own callers).</summary>
        public int Register(uint grfRDTLockType, string moniker, IVsHierarchy hierarchy, uint itemid, object docData, out uint cookie)
        {
            var entry = new RdtEntry
            {
                Cookie = nextCookie++,
                Moniker = Normalize(moniker),
                Hierarchy = hierarchy,
                ItemId = itemid,
                DocData = docData,
                Flags = grfRDTLockType & ~((uint)_VSRDTFLAGS.RDT_EditLock | (uint)_VSRDTFLAGS.RDT_ReadLock)
            };
            AddLock(entry, grfRDTLockType);
            entries.Add(entry);
            cookie = entry.Cookie;
            var persist = docData as IVsPersistDocData;
            if (persist != null)
                persist.OnRegisterDocData(entry.Cookie, hierarchy, itemid);
            uint c = entry.Cookie;
            Raise(s => s.OnAfterFirstDocumentLock(c, grfRDTLockType, entry.ReadLocks, entry.EditLocks));
            return VSConstants.S_OK;
        }

        public int LockDocument(uint grfRDTLockType, uint dwCookie)
        {
            var entry = Find(dwCookie);
            if (entry == null) return VSConstants.E_INVALIDARG;
            AddLock(entry, grfRDTLockType);
            return VSConstants.S_OK;
        }

        /// <summary>Releases a lock; the last one closes the document data and drops the entry.</summary>
        public int UnlockDocument(uint grfRDTLockType, uint dwCookie)
        {
            var entry = Find(dwCookie);
            if (entry == null) return VSConstants.E_INVALIDARG;
            if ((grfRDTLockType & (uint)_VSRDTFLAGS.RDT_EditLock) != 0 && entry.EditLocks > 0) entry.EditLocks--;
            if ((grfRDTLockType & (uint)_VSRDTFLAGS.RDT_ReadLock) != 0 && entry.ReadLocks > 0) entry.ReadLocks--;
            // Save flags that may come with the lock type (RDT_Unlock_SaveIfDirty,
            // RDT_Unlock_PromptSave) are ignored: the last unlock drops the entry and closes the
            // document data without saving, where Visual Studio saves or asks first as those flags
            // request.
            if (entry.EditLocks == 0 && entry.ReadLocks == 0)
                Remove(entry, grfRDTLockType);
            return VSConstants.S_OK;
        }

        internal void Remove(RdtEntry entry, uint lockType, bool close = true)
        {
            if (!entries.Contains(entry)) return;
            Raise(s => s.OnBeforeLastDocumentUnlock(entry.Cookie, lockType, 0, 0));
            entries.Remove(entry);
            var persist = entry.DocData as IVsPersistDocData;
            if (persist != null && close)
                persist.Close();
        }

        public int FindAndLockDocument(uint dwRDTLockType, string pszMkDocument, out IVsHierarchy ppHier, out uint pitemid, out IntPtr ppunkDocData, out uint pdwCookie)
        {
            var entry = Find(pszMkDocument);
            if (entry == null)
            {
                ppHier = null;
                pitemid = VSConstants.VSITEMID_NIL;
                ppunkDocData = IntPtr.Zero;
                pdwCookie = 0;
                return VSConstants.S_FALSE;
            }
            AddLock(entry, dwRDTLockType);
            ppHier = entry.Hierarchy;
            pitemid = entry.ItemId;
            ppunkDocData = Marshal.GetIUnknownForObject(entry.DocData);
            pdwCookie = entry.Cookie;
            return VSConstants.S_OK;
        }

        public int GetDocumentInfo(uint docCookie, out uint pgrfRDTFlags, out uint pdwReadLocks, out uint pdwEditLocks, out string pbstrMkDocument, out IVsHierarchy ppHier, out uint pitemid, out IntPtr ppunkDocData)
        {
            var entry = Find(docCookie);
            if (entry == null)
            {
                pgrfRDTFlags = pdwReadLocks = pdwEditLocks = 0;
                pbstrMkDocument = null;
                ppHier = null;
                pitemid = VSConstants.VSITEMID_NIL;
                ppunkDocData = IntPtr.Zero;
                return VSConstants.E_INVALIDARG;
            }
            pgrfRDTFlags = entry.Flags;
            pdwReadLocks = entry.ReadLocks;
            pdwEditLocks = entry.EditLocks;
            pbstrMkDocument = entry.Moniker;
            ppHier = entry.Hierarchy;
            pitemid = entry.ItemId;
            ppunkDocData = entry.DocData == null ? IntPtr.Zero : Marshal.GetIUnknownForObject(entry.DocData);
            return VSConstants.S_OK;
        }

        public int GetRunningDocumentsEnum(out IEnumRunningDocuments ppenum)
        {
            ppenum = new RunningDocumentsEnum(entries.Select(e => e.Cookie).ToArray());
            return VSConstants.S_OK;
        }

        public int AdviseRunningDocTableEvents(IVsRunningDocTableEvents pSink, out uint pdwCookie)
        {
            pdwCookie = nextSinkCookie++;
            sinks[pdwCookie] = pSink;
            return VSConstants.S_OK;
        }

        public int UnadviseRunningDocTableEvents(uint dwCookie)
        {
            return sinks.Remove(dwCookie) ? VSConstants.S_OK : VSConstants.E_INVALIDARG;
        }

        public int NotifyDocumentChanged(uint dwCookie, uint grfDocChanged)
        {
            if (Find(dwCookie) == null) return VSConstants.E_INVALIDARG;
            Raise(s => s.OnAfterAttributeChange(dwCookie, grfDocChanged));
            return VSConstants.S_OK;
        }

        public int NotifyOnAfterSave(uint dwCookie)
        {
            if (Find(dwCookie) == null) return VSConstants.E_INVALIDARG;
            Raise(s => s.OnAfterSave(dwCookie));
            return VSConstants.S_OK;
        }

        public int NotifyOnBeforeSave(uint dwCookie)
        {
            if (Find(dwCookie) == null) return VSConstants.E_INVALIDARG;
            Raise(s => { var s3 = s as IVsRunningDocTableEvents3; if (s3 != null) s3.OnBeforeSave(dwCookie); });
            return VSConstants.S_OK;
        }

        /// <summary>Saves the dirty documents chosen by hierarchy, item or cookie (all when none is given).</summary>
        public int SaveDocuments(uint grfSaveOpts, IVsHierarchy pHier, uint itemid, uint docCookie)
        {
            // grfSaveOpts is not read: every matching dirty document is saved without asking,
            // while Visual Studio honours these options, such as RDTSAVEOPT_PromptSave.
            foreach (var entry in entries.ToList())
            {
                if (docCookie != 0 && docCookie != VSConstants.VSCOOKIE_NIL && entry.Cookie != docCookie) continue;
                if (pHier != null && entry.Hierarchy != pHier) continue;
                if (pHier != null && itemid != VSConstants.VSITEMID_ROOT && itemid != VSConstants.VSITEMID_NIL && entry.ItemId != itemid) continue;
                if (!entry.IsDirty) continue;
                NotifyOnBeforeSave(entry.Cookie);
                entry.Save();
                NotifyOnAfterSave(entry.Cookie);
            }
            return VSConstants.S_OK;
        }

        public int RenameDocument(string pszMkDocumentOld, string pszMkDocumentNew, IntPtr pHier, uint itemidNew)
        {
            var entry = Find(pszMkDocumentOld);
            if (entry == null) return VSConstants.S_FALSE;
            RenameEntry(entry, pszMkDocumentNew, pHier == IntPtr.Zero ? entry.Hierarchy : Marshal.GetObjectForIUnknown(pHier) as IVsHierarchy, itemidNew == VSConstants.VSITEMID_NIL ? entry.ItemId : itemidNew);
            return VSConstants.S_OK;
        }

        /// <summary>Follows a renamed file: the entry's moniker changes and the rename is announced.</summary>
        internal void RenameDocument(string oldMoniker, string newMoniker)
        {
            var entry = Find(oldMoniker);
            if (entry != null)
                RenameEntry(entry, newMoniker, entry.Hierarchy, entry.ItemId);
        }

        private void RenameEntry(RdtEntry entry, string newMoniker, IVsHierarchy hierarchy, uint itemid)
        {
            string oldMoniker = entry.Moniker;
            IVsHierarchy oldHierarchy = entry.Hierarchy;
            uint oldItemId = entry.ItemId;
            entry.Moniker = Normalize(newMoniker);
            entry.Hierarchy = hierarchy;
            entry.ItemId = itemid;
            var persist = entry.DocData as IVsPersistDocData;
            if (persist != null)
                persist.RenameDocData((uint)__VSRDTATTRIB.RDTA_MkDocument, hierarchy, itemid, entry.Moniker);
            Raise(s =>
            {
                s.OnAfterAttributeChange(entry.Cookie, (uint)__VSRDTATTRIB.RDTA_MkDocument);
                var s2 = s as IVsRunningDocTableEvents2;
                if (s2 != null)
                    s2.OnAfterAttributeChangeEx(entry.Cookie, (uint)__VSRDTATTRIB.RDTA_MkDocument, oldHierarchy, oldItemId, oldMoniker, hierarchy, itemid, entry.Moniker);
            });
        }

        public int RegisterDocumentLockHolder(uint grfRDLH, uint dwCookie, IVsDocumentLockHolder pLockHolder, out uint pdwLHCookie)
        {
            // The lock holder is neither kept nor ever called, and UnregisterDocumentLockHolder
            // accepts any cookie, whereas Visual Studio keeps the holder registered against the
            // document until it is unregistered.
            pdwLHCookie = nextLockHolderCookie++;
            return VSConstants.S_OK;
        }

        public int UnregisterDocumentLockHolder(uint dwLHCookie)
        {
            return VSConstants.S_OK;
        }

        public int ModifyDocumentFlags(uint docCookie, uint grfFlags, int fSet)
        {
            var entry = Find(docCookie);
            if (entry == null) return VSConstants.E_INVALIDARG;
            entry.Flags = fSet != 0 ? entry.Flags | grfFlags : entry.Flags & ~grfFlags;
            return VSConstants.S_OK;
        }

        /// <summary>Tells the listeners that a document window is shown (first time or again).</summary>
        internal void RaiseBeforeDocumentWindowShow(RdtEntry entry, bool firstShow, IVsWindowFrame frame)
        {
            Raise(s => { var s2 = s as IVsRunningDocTableEvents2; if (s2 != null) s2.OnBeforeDocumentWindowShow(entry.Cookie, firstShow ? 1 : 0, frame); });
        }

        internal void RaiseAfterDocumentWindowHide(RdtEntry entry, IVsWindowFrame frame)
        {
            Raise(s => s.OnAfterDocumentWindowHide(entry.Cookie, frame));
        }

        public int CloseDocuments(uint grfSaveOptions, IVsHierarchy pHierarchy, uint docCookie)
        {
            foreach (var entry in entries.ToList())
            {
                if (docCookie != 0 && docCookie != VSConstants.VSCOOKIE_NIL && entry.Cookie != docCookie) continue;
                if (pHierarchy != null && entry.Hierarchy != pHierarchy) continue;
                // Of the close options only FRAMECLOSE_SaveIfDirty is read; with
                // FRAMECLOSE_PromptSave nobody is asked and a dirty document is closed unsaved.
                // The entry is also dropped whatever its lock counts. Visual Studio prompts as
                // asked.
                if ((grfSaveOptions & (uint)__FRAMECLOSE.FRAMECLOSE_SaveIfDirty) != 0 && entry.IsDirty) entry.Save();
                Remove(entry, (uint)_VSRDTFLAGS.RDT_EditLock);
            }
            return VSConstants.S_OK;
        }
    }

    public partial class RunningDocumentsEnum : IEnumRunningDocuments
    {
        private readonly uint[] cookies;
        private int position;

        internal RunningDocumentsEnum(uint[] cookies)
        {
            this.cookies = cookies;
        }

        public int Next(uint celt, uint[] rgelt, out uint pceltFetched)
        {
            pceltFetched = 0;
            while (pceltFetched < celt && position < cookies.Length)
                rgelt[pceltFetched++] = cookies[position++];
            return pceltFetched == celt ? VSConstants.S_OK : VSConstants.S_FALSE;
        }

        public int Skip(uint celt)
        {
            position = (int)Math.Min(cookies.Length, position + celt);
            return VSConstants.S_OK;
        }

        public int Reset()
        {
            position = 0;
            return VSConstants.S_OK;
        }

        public int Clone(out IEnumRunningDocuments ppenum)
        {
            ppenum = new RunningDocumentsEnum(cookies) { position = position };
            return VSConstants.S_OK;
        }
    }
}
