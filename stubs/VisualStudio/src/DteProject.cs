// Stand-in for Visual Studio (host program): the automation objects of the one project (EnvDTE
// Project, ProjectItems, ProjectItem, Globals) over the project folder and its project file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.VisualStudio;

namespace Flow.VisualStudioStandIn
{
    public partial class DteProject : Project
    {
        private readonly VisualStudioHost host;
        private readonly DteGlobals globals;
        private readonly DteProjectItems items;
        private uint nextItemId = 1;
        private readonly Dictionary<uint, DteProjectItem> itemsById = new Dictionary<uint, DteProjectItem>();

        internal ProjectFile File { get; private set; }
        public ProjectHierarchy Hierarchy { get; private set; }

        internal DteProject(VisualStudioHost host, ProjectFile file)
        {
            this.host = host;
            File = file;
            globals = new DteGlobals(this);
            items = new DteProjectItems(this, null);
            Hierarchy = new ProjectHierarchy(this);
            foreach (var relative in file.Items.ToList())
                AddItem(relative, false);
        }

        internal VisualStudioHost Host { get { return host; } }
        public string Folder { get { return File.Folder; } }

        public string Name
        {
            get { return Path.GetFileNameWithoutExtension(File.Path); }
            set
            {
                // Renaming the project renames its project file; the event carries the old full name.
                string oldFullName = File.Path;
                string newPath = Path.Combine(Folder, value + Path.GetExtension(oldFullName));
                if (newPath == oldFullName) return;
                System.IO.File.Move(oldFullName, newPath);
                File.Path = newPath;
                host.Events.SolutionEventsObject.RaiseProjectRenamed(this, oldFullName);
            }
        }

        public string FullName { get { return File.Path; } }

        /// <summary>The project's id in the solution, made from its file's path.</summary>
        public Guid ProjectGuid
        {
            get
            {
                using (var md5 = System.Security.Cryptography.MD5.Create())
                    return new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(File.Path)));
            }
        }
        public string FileName { get { return File.Path; } }
        public string UniqueName { get { return Path.GetFileName(File.Path); } }
        public string Kind { get { return File.Kind; } }
        public Globals Globals { get { return globals; } }
        public ProjectItems ProjectItems { get { return items; } }
        /// <summary>The project's own automation object: here its project file.</summary>
        public object Object { get { return File; } }
        public DTE DTE { get { return host.Dte; } }
        public bool IsDirty { get; set; }
        public bool Saved { get { return !IsDirty; } set { IsDirty = !value; } }

        public void Save(string FileName = "")
        {
            if (!string.IsNullOrEmpty(FileName) && Path.GetFullPath(FileName) != File.Path)
                File.Path = Path.GetFullPath(FileName);
            File.Items.Clear();
            File.Items.AddRange(AllItems().Where(i => !i.IsFolder).Select(i => i.RelativePath));
            File.Save();
            IsDirty = false;
        }

        /// <summary>Every item, folders included, parents before their children.</summary>
        public IEnumerable<DteProjectItem> AllItems()
        {
            return items.Items.SelectMany(i => new[] { i }.Concat(i.Descendants()));
        }

        public DteProjectItem FindItem(string fullPath)
        {
            string relative = RelativePath(fullPath);
            return AllItems().FirstOrDefault(i => string.Equals(i.RelativePath, relative, StringComparison.OrdinalIgnoreCase));
        }

        internal DteProjectItem ItemById(uint id)
        {
            DteProjectItem item;
            return itemsById.TryGetValue(id, out item) ? item : null;
        }

        internal string RelativePath(string fullPath)
        {
            string full = Path.GetFullPath(fullPath);
            string folder = Folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (full.StartsWith(folder, StringComparison.Ordinal))
                return ProjectFile.Normalize(full.Substring(folder.Length));
            // Files outside the folder are kept as links relative to it.
            var fromUri = new Uri(folder);
            var toUri = new Uri(full);
            return ProjectFile.Normalize(Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString()));
        }

        /// <summary>Adds a file item by its relative path, creating folder items along it.</summary>
        internal DteProjectItem AddItem(string relativePath, bool raiseEvents)
        {
            relativePath = ProjectFile.Normalize(relativePath);
            var existing = AllItems().FirstOrDefault(i => string.Equals(i.RelativePath, relativePath, StringComparison.OrdinalIgnoreCase));
            if (existing != null) return existing;

            var parts = relativePath.Split('/');
            DteProjectItems collection = items;
            string prefix = "";
            for (int i = 0; i < parts.Length - 1; i++)
            {
                prefix += parts[i] + "/";
                // ".." segments of linked files stay in the item's name rather than making folders.
                if (parts[i] == "..") { collection = items; prefix = ""; break; }
                var folder = collection.Items.FirstOrDefault(f => f.IsFolder && string.Equals(f.RelativePath, prefix.TrimEnd('/'), StringComparison.OrdinalIgnoreCase));
                if (folder == null)
                {
                    folder = new DteProjectItem(this, collection, prefix.TrimEnd('/'), true, nextItemId++);
                    itemsById[folder.ItemId] = folder;
                    collection.Items.Add(folder);
                }
                collection = (DteProjectItems)folder.ProjectItems;
            }
            var item = new DteProjectItem(this, collection, relativePath, false, nextItemId++);
            itemsById[item.ItemId] = item;
            collection.Items.Add(item);
            if (raiseEvents)
            {
                IsDirty = true;
                // Adding an item shows it in the solution explorer, expanding the nodes above it.
                ((SolutionExplorerHierarchy)host.Dte.ToolWindows.SolutionExplorer).Reveal(item);
                host.Events.ProjectItemsEventsObject.RaiseItemAdded(item);
            }
            return item;
        }

        internal void RemoveItem(DteProjectItem item)
        {
            foreach (var child in item.Descendants().ToList())
                itemsById.Remove(child.ItemId);
            itemsById.Remove(item.ItemId);
            item.Owner.Items.Remove(item);
            IsDirty = true;
            host.Events.ProjectItemsEventsObject.RaiseItemRemoved(item);
        }
    }

    public partial class DteProjectItems : ProjectItems
    {
        private readonly DteProject project;
        private readonly DteProjectItem parent;
        internal readonly List<DteProjectItem> Items = new List<DteProjectItem>();

        internal DteProjectItems(DteProject project, DteProjectItem parent)
        {
            this.project = project;
            this.parent = parent;
        }

        public int Count { get { return Items.Count; } }
        public Project ContainingProject { get { return project; } }
        public object Parent { get { return (object)parent ?? project; } }
        public DTE DTE { get { return project.DTE; } }
        public string Kind { get { return "{6BB5F8EE-4483-11D3-8BCF-00C04F8EC28C}"; } }

        /// <summary>By 1-based position or by name.</summary>
        public ProjectItem Item(object index)
        {
            // A name that matches no item gives null in this stub, whereas Visual Studio's
            // ProjectItems.Item throws ArgumentException for an unknown name.
            if (index is string)
                return Items.FirstOrDefault(i => string.Equals(i.Name, (string)index, StringComparison.OrdinalIgnoreCase));
            return Items[Convert.ToInt32(index) - 1];
        }

        public IEnumerator GetEnumerator()
        {
            return Items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>Adds an existing file to the project (the file stays where it is).</summary>
        public ProjectItem AddFromFile(string FileName)
        {
            if (!System.IO.File.Exists(FileName))
                throw new FileNotFoundException("Cannot add a missing file to the project.", FileName);
            return project.AddItem(project.RelativePath(FileName), true);
        }
    }

    public partial class DteProjectItem : ProjectItem
    {
        private readonly DteProject project;
        private readonly DteProjectItems children;

        internal DteProjectItem(DteProject project, DteProjectItems collection, string relativePath, bool isFolder, uint itemId)
        {
            this.project = project;
            Owner = collection;
            RelativePath = relativePath;
            IsFolder = isFolder;
            ItemId = itemId;
            children = new DteProjectItems(project, this);
        }

        public uint ItemId { get; private set; }
        public string RelativePath { get; private set; }
        public bool IsFolder { get; private set; }
        public string FullPath { get { return Path.GetFullPath(Path.Combine(project.Folder, RelativePath)); } }
        internal DteProjectItems Owner { get; private set; }

        public ProjectItems Collection { get { return Owner; } }

        internal IEnumerable<DteProjectItem> Descendants()
        {
            return children.Items.SelectMany(i => new[] { i }.Concat(i.Descendants()));
        }

        public string get_FileNames(short index)
        {
            return IsFolder ? FullPath + Path.DirectorySeparatorChar : FullPath;
        }

        public short FileCount { get { return 1; } }
        public string Kind
        {
            get { return IsFolder ? Constants.vsProjectItemKindPhysicalFolder : Constants.vsProjectItemKindPhysicalFile; }
        }
        public ProjectItems ProjectItems { get { return children; } }
        public Project ContainingProject { get { return project; } }
        public DTE DTE { get { return project.DTE; } }
        public object Object { get { return this; } }

        public string Name
        {
            get { return Path.GetFileName(RelativePath); }
            set
            {
                // Renaming an item renames its file (or folder) on disk; the event carries the old name.
                string oldName = Name;
                if (value == oldName) return;
                string oldFull = FullPath;
                string newFull = Path.Combine(Path.GetDirectoryName(oldFull), value);
                if (IsFolder) Directory.Move(oldFull, newFull); else System.IO.File.Move(oldFull, newFull);
                string oldRelative = RelativePath;
                RelativePath = project.RelativePath(newFull);
                foreach (var child in Descendants())
                    child.RelativePath = RelativePath + child.RelativePath.Substring(oldRelative.Length);
                project.IsDirty = true;
                project.Host.RunningDocumentTable.RenameDocument(oldFull, newFull);
                project.Host.Events.ProjectItemsEventsObject.RaiseItemRenamed(this, oldName);
            }
        }

        public bool IsDirty
        {
            get { var doc = project.Host.RunningDocumentTable.Find(FullPath); return doc != null && doc.IsDirty; }
            set { }
        }

        public bool Saved { get { return !IsDirty; } set { } }

        /// <summary>
        /// ViewKind is ignored here: the item counts as open when its file is in the running
        /// document table in any view. Visual Studio checks only the view kind given, unless it is
        /// vsViewKindAny.
        /// </summary>
        public bool get_IsOpen(string ViewKind = "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}")
        {
            return project.Host.RunningDocumentTable.Find(FullPath) != null;
        }

        /// <summary>Opens the item in its editor (the document factory registered for its extension,
        /// or the text editor) and returns the document's window; fails when it cannot be loaded.</summary>
        public Window Open(string ViewKind = "{00000000-0000-0000-0000-000000000000}")
        {
            // ViewKind is ignored, so every kind opens the same editor, whereas Visual Studio
            // opens the view that the kind names, such as code or designer.
            var window = project.Host.OpenDocument(this);
            if (window == null) throw new COMException("The document cannot be opened.", VSConstants.E_FAIL);
            return window;
        }

        public Document Document
        {
            get { var entry = project.Host.RunningDocumentTable.Find(FullPath); return entry == null ? null : entry.Document; }
        }

        /// <summary>Removes the item from the project; its file stays on disk.</summary>
        public void Remove()
        {
            project.RemoveItem(this);
        }

        /// <summary>Removes the item from the project and deletes its file.</summary>
        public void Delete()
        {
            project.Host.CloseDocument(FullPath, false);
            project.RemoveItem(this);
            if (IsFolder) { if (Directory.Exists(FullPath)) Directory.Delete(FullPath, true); }
            else if (System.IO.File.Exists(FullPath)) System.IO.File.Delete(FullPath);
        }

        public void Save(string FileName = "")
        {
            var entry = project.Host.RunningDocumentTable.Find(FullPath);
            if (entry != null) entry.Save();
        }
    }

    /// <summary>The project's globals, read from and written to the project file.</summary>
    public partial class DteGlobals : Globals
    {
        private readonly DteProject project;

        internal DteGlobals(DteProject project)
        {
            this.project = project;
        }

        private List<KeyValuePair<string, string>> Values { get { return project.File.Globals; } }

        public bool get_VariableExists(string Name)
        {
            return Values.Any(v => v.Key == Name);
        }

        public object get_VariableValue(string VariableName)
        {
            var found = Values.FirstOrDefault(v => v.Key == VariableName);
            return found.Key == null ? null : found.Value;
        }

        public void set_VariableValue(string VariableName, object pVal)
        {
            Values.RemoveAll(v => v.Key == VariableName);
            Values.Add(new KeyValuePair<string, string>(VariableName, Convert.ToString(pVal)));
            project.IsDirty = true;
        }

        /// <summary>
        /// The flag is dropped here. Every variable stays in the project file's globals list, and
        /// get_VariablePersists reports true for any variable that exists. In Visual Studio, a
        /// variable is kept in the file only after VariablePersists is set to true.
        /// </summary>
        public void set_VariablePersists(string VariableName, bool pVal)
        {
        }

        public bool get_VariablePersists(string VariableName)
        {
            return get_VariableExists(VariableName);
        }

        public object VariableNames { get { return Values.Select(v => (object)v.Key).ToArray(); } }
        public object Parent { get { return project; } }
        public DTE DTE { get { return project.DTE; } }
    }
}
