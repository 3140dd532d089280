// Stand-in for Visual Studio (host program): open documents - the text editor's document data
// (IVsTextLines with EnvDTE edit points), EnvDTE Document and Window, and the window frame.
using System;
using System.IO;
using System.Text;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Flow.VisualStudioStandIn
{
    /// <summary>
    /// Document data of the text editor: the file's text held in memory, changed through edit points,
    /// written back on save.
    /// </summary>
    public partial class TextDocumentData : IVsTextLines, IVsPersistDocData2
    {
        private readonly StringBuilder text = new StringBuilder();
        private string fileName;
        private bool dirty;
        private Encoding encoding = new UTF8Encoding(false);

        public TextDocumentData(string fileName)
        {
            this.fileName = fileName;
        }

        public string FileName { get { return fileName; } }
        public string Text { get { return text.ToString(); } }

        internal string GetText(int start, int length)
        {
            start = Math.Min(Math.Max(0, start), text.Length);
            length = Math.Min(Math.Max(0, length), text.Length - start);
            return text.ToString(start, length);
        }

        internal void Insert(int position, string value)
        {
            text.Insert(Math.Min(position, text.Length), value);
            dirty = true;
        }

        internal void Delete(int start, int length)
        {
            start = Math.Min(Math.Max(0, start), text.Length);
            length = Math.Min(Math.Max(0, length), text.Length - start);
            if (length == 0) return;
            text.Remove(start, length);
            dirty = true;
        }

        internal int Length { get { return text.Length; } }

        /// <summary>Offset of a 0-based line and column.</summary>
        internal int OffsetOf(int line, int column)
        {
            int offset = 0;
            // Only '\n' ends a line in this stub, as in GetLineCount, while Visual Studio's text
            // buffer also ends a line at a lone '\r'.
            for (int l = 0; l < line && offset < text.Length; l++)
            {
                while (offset < text.Length && text[offset] != '\n') offset++;
                if (offset < text.Length) offset++;
            }
            return Math.Min(offset + column, text.Length);
        }

        public int CreateEditPoint(int iLine, int iIndex, out object ppEditPoint)
        {
            ppEditPoint = new TextEditPoint(this, OffsetOf(iLine, iIndex));
            return VSConstants.S_OK;
        }

        // IVsPersistDocData2

        public int LoadDocData(string pszMkDocument)
        {
            fileName = pszMkDocument;
            text.Clear();
            if (System.IO.File.Exists(fileName))
            {
                using (var reader = new StreamReader(fileName, true))
                {
                    text.Append(reader.ReadToEnd());
                    encoding = reader.CurrentEncoding;
                }
            }
            dirty = false;
            return VSConstants.S_OK;
        }

        public int SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
        {
            // The save flags are ignored here, so a save-as shows no dialog and the save is never
            // cancelled, unlike Visual Studio.
            System.IO.File.WriteAllText(fileName, text.ToString(), encoding);
            dirty = false;
            pbstrMkDocumentNew = fileName;
            pfSaveCanceled = 0;
            return VSConstants.S_OK;
        }

        public int IsDocDataDirty(out int pfDirty)
        {
            pfDirty = dirty ? 1 : 0;
            return VSConstants.S_OK;
        }

        public int SetDocDataDirty(int fDirty)
        {
            dirty = fDirty != 0;
            return VSConstants.S_OK;
        }

        public int GetGuidEditorType(out Guid pClassID)
        {
            pClassID = Guid.Empty;
            return VSConstants.S_OK;
        }

        public int SetUntitledDocPath(string pszDocDataPath)
        {
            return VSConstants.S_OK;
        }

        public int Close()
        {
            return VSConstants.S_OK;
        }

        public int OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
        {
            return VSConstants.S_OK;
        }

        public int RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
        {
            fileName = pszMkDocumentNew;
            return VSConstants.S_OK;
        }

        public int IsDocDataReloadable(out int pfReloadable)
        {
            pfReloadable = 1;
            return VSConstants.S_OK;
        }

        public int ReloadDocData(uint grfFlags)
        {
            return LoadDocData(fileName);
        }

        public int IsDocDataReadOnly(out int pfReadOnly)
        {
            // Always writable in this stub, and SetDocDataReadOnly below changes nothing, while
            // Visual Studio's buffer keeps the read-only state it is given.
            pfReadOnly = 0;
            return VSConstants.S_OK;
        }

        public int SetDocDataReadOnly(int fReadOnly)
        {
            return VSConstants.S_OK;
        }

        public int GetLineCount(out int piLineCount)
        {
            int count = 1;
            for (int i = 0; i < text.Length; i++) if (text[i] == '\n') count++;
            piLineCount = count;
            return VSConstants.S_OK;
        }

        public int GetSize(out int piLength)
        {
            piLength = text.Length;
            return VSConstants.S_OK;
        }
    }

    /// <summary>An EnvDTE edit point at a character offset of a text document.</summary>
    public partial class TextEditPoint : EditPoint
    {
        private readonly TextDocumentData buffer;
        /// <summary>
        /// Only this point moves when it edits, and other edit points of the same buffer keep their
        /// offsets here, while Visual Studio's edit points move with edits made before them.
        /// </summary>
        private int offset;

        internal TextEditPoint(TextDocumentData buffer, int offset)
        {
            this.buffer = buffer;
            this.offset = offset;
        }

        /// <summary>
        /// Each character counts here, so "\r\n" counts as two, while EnvDTE counts a line break as
        /// one character.
        /// </summary>
        public int AbsoluteCharOffset { get { return offset + 1; } }
        public bool AtEndOfDocument { get { return offset >= buffer.Length; } }
        public bool AtStartOfDocument { get { return offset == 0; } }

        private int EndOf(object PointOrCount)
        {
            var point = PointOrCount as TextPoint;
            if (point != null) return point.AbsoluteCharOffset - 1;
            long count = Convert.ToInt64(PointOrCount);
            return (int)Math.Min(buffer.Length, Math.Max(0, offset + count));
        }

        /// <summary>The text from this point to a point, or the given number of characters.</summary>
        public string GetText(object PointOrCount)
        {
            int end = EndOf(PointOrCount);
            int start = Math.Min(offset, end);
            return buffer.GetText(start, Math.Abs(end - offset));
        }

        /// <summary>Inserts text at the point and moves the point past it.</summary>
        public void Insert(string Text)
        {
            buffer.Insert(offset, Text);
            offset = Math.Min(offset + Text.Length, buffer.Length);
        }

        /// <summary>Deletes from this point to a point, or the given number of characters.</summary>
        public void Delete(object PointOrCount)
        {
            int end = EndOf(PointOrCount);
            int start = Math.Min(offset, end);
            buffer.Delete(start, Math.Abs(end - offset));
            offset = start;
        }

        public void StartOfDocument() { offset = 0; }
        public void EndOfDocument() { offset = buffer.Length; }

        public EditPoint CreateEditPoint()
        {
            return new TextEditPoint(buffer, offset);
        }
    }

    /// <summary>The automation object of an open document.</summary>
    public partial class DteDocument : Document
    {
        private readonly VisualStudioHost host;
        private readonly RdtEntry entry;

        internal DteDocument(VisualStudioHost host, RdtEntry entry, DteProjectItem item)
        {
            this.host = host;
            this.entry = entry;
            ProjectItemObject = item;
            Window = new DteWindow(host, this);
        }

        internal DteProjectItem ProjectItemObject { get; private set; }
        internal RdtEntry Entry { get { return entry; } }
        internal DteWindow Window { get; private set; }

        public string FullName { get { return entry.Moniker; } }
        public string Name { get { return System.IO.Path.GetFileName(entry.Moniker); } }
        public string Path { get { return System.IO.Path.GetDirectoryName(entry.Moniker) + System.IO.Path.DirectorySeparatorChar; } }
        public ProjectItem ProjectItem { get { return ProjectItemObject; } }
        public DTE DTE { get { return host.Dte; } }
        public Window ActiveWindow { get { return Window; } }
        public bool Saved { get { return !entry.IsDirty; } set { var d = entry.DocData as IVsPersistDocData2; if (d != null) d.SetDocDataDirty(value ? 0 : 1); } }
        public string Kind { get { return "{8E7B96A8-E33D-11D0-A6D5-00C04FB67F6A}"; } }

        public void Activate()
        {
            Window.Activate();
        }

        public vsSaveStatus Save(string FileName = "")
        {
            // The FileName argument is ignored, so the document is saved under its own name,
            // unlike EnvDTE, which saves to a given new name.
            entry.Save();
            host.RunningDocumentTable.NotifyOnAfterSave(entry.Cookie);
            return vsSaveStatus.vsSaveSucceeded;
        }

        public void Close(vsSaveChanges Save = vsSaveChanges.vsSaveChangesPrompt)
        {
            // Only vsSaveChangesYes saves: the default vsSaveChangesPrompt closes without saving
            // and without asking, while Visual Studio asks the user.
            host.CloseDocument(FullName, Save == vsSaveChanges.vsSaveChangesYes);
        }
    }

    /// <summary>The window of an open document.</summary>
    public partial class DteWindow : Window
    {
        private readonly VisualStudioHost host;
        private readonly DteDocument document;

        internal DteWindow(VisualStudioHost host, DteDocument document)
        {
            this.host = host;
            this.document = document;
            Visible = true;
        }

        public Document Document { get { return document; } }
        public ProjectItem ProjectItem { get { return document.ProjectItem; } }
        public string Caption { get { return document.Name; } set { } }
        public bool Visible { get; set; }
        public DTE DTE { get { return host.Dte; } }
        public string Kind { get { return "Document"; } }
        public object Object { get { return document.Entry.DocData; } }

        /// <summary>Makes the window's document the active document.</summary>
        public void Activate()
        {
            host.ActiveDocumentObject = document;
        }

        public void Close(vsSaveChanges SaveChanges = vsSaveChanges.vsSaveChangesNo)
        {
            host.CloseDocument(document.FullName, SaveChanges == vsSaveChanges.vsSaveChangesYes);
        }
    }

    /// <summary>The frame of a document window, as handed to the document table's listeners.</summary>
    public partial class WindowFrame : IVsWindowFrame
    {
        private readonly VisualStudioHost host;
        private readonly RdtEntry entry;

        internal WindowFrame(VisualStudioHost host, RdtEntry entry)
        {
            this.host = host;
            this.entry = entry;
        }

        public bool Closed { get; private set; }

        /// <summary>The document's view (the editor's window pane), when its editor made one.</summary>
        public object View { get; internal set; }

        public int GetProperty(int propid, out object pvar)
        {
            pvar = null;
            switch ((__VSFPROPID)propid)
            {
                case __VSFPROPID.VSFPROPID_DocView: pvar = View; return VSConstants.S_OK;
                case __VSFPROPID.VSFPROPID_DocData: pvar = entry.DocData; return VSConstants.S_OK;
                case __VSFPROPID.VSFPROPID_DocCookie: pvar = unchecked((int)entry.Cookie); return VSConstants.S_OK;
                case __VSFPROPID.VSFPROPID_pszMkDocument: pvar = entry.Moniker; return VSConstants.S_OK;
                case __VSFPROPID.VSFPROPID_Caption: pvar = System.IO.Path.GetFileName(entry.Moniker); return VSConstants.S_OK;
                case __VSFPROPID.VSFPROPID_Hierarchy: pvar = entry.Hierarchy; return VSConstants.S_OK;
                case __VSFPROPID.VSFPROPID_ItemID: pvar = unchecked((int)entry.ItemId); return VSConstants.S_OK;
                case __VSFPROPID.VSFPROPID_ExtWindowObject: pvar = entry.Document == null ? null : entry.Document.Window; return VSConstants.S_OK;
            }
            return VSConstants.DISP_E_MEMBERNOTFOUND;
        }

        public int SetProperty(int propid, object var)
        {
            return VSConstants.S_OK;
        }

        public int Show()
        {
            // Does nothing in this stub, while Visual Studio shows and activates the window;
            // SetProperty above likewise stores nothing.
            return VSConstants.S_OK;
        }

        public int ShowNoActivate()
        {
            return VSConstants.S_OK;
        }

        public int IsVisible()
        {
            return Closed ? VSConstants.S_FALSE : VSConstants.S_OK;
        }

        /// <summary>Whether the window's document is being loaded: a window closed then drops its document once loaded.</summary>
        internal bool Loading { get; set; }

        /// <summary>Closes the window and its document, saving it first when the options ask for it.</summary>
        public int CloseFrame(uint grfSaveOptions)
        {
            if (Closed) return VSConstants.S_OK;
            Closed = true;
            if (Loading) return VSConstants.S_OK;
            // Only FRAMECLOSE_SaveIfDirty saves: the prompt option closes without saving here,
            // while Visual Studio asks the user.
            bool save = (grfSaveOptions & (uint)__FRAMECLOSE.FRAMECLOSE_SaveIfDirty) != 0;
            host.CloseDocument(entry.Moniker, save);
            return VSConstants.S_OK;
        }
    }
}
