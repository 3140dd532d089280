// Stand-in for Visual Studio (host program): the toolbox. It keeps tabs of toolbox items in order; the
// shell's toolbox interface hands the items out wrapped in data objects, which the designer toolbox
// service turns back into the items.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using IOleDataObject = Microsoft.VisualStudio.OLE.Interop.IDataObject;
using OLE = Microsoft.VisualStudio.OLE.Interop;

namespace Flow.VisualStudioStandIn
{
    /// <summary>The toolbox: named tabs, each holding toolbox items in the order they were added.</summary>
    public sealed class ToolboxService : IToolboxService, IVsToolbox2
    {
        private readonly List<string> tabs = new List<string>();
        // Items are told apart by reference: Mono's ToolboxItem.Equals fails on items without a type name.
        private readonly Dictionary<string, List<ToolboxItem>> items = new Dictionary<string, List<ToolboxItem>>();
        private ToolboxItem selected;

        /// <summary>The tab names in order.</summary>
        public IList<string> Tabs { get { return tabs.ToList(); } }

        /// <summary>The items of a tab (empty for an unknown tab).</summary>
        public IList<ToolboxItem> ItemsOf(string tab)
        {
            List<ToolboxItem> list;
            return tab != null && items.TryGetValue(tab, out list) ? list.ToList() : new List<ToolboxItem>();
        }

        private List<ToolboxItem> Tab(string tab)
        {
            List<ToolboxItem> list;
            if (!items.TryGetValue(tab, out list))
            {
                tabs.Add(tab);
                items[tab] = list = new List<ToolboxItem>();
            }
            return list;
        }

        // The designer toolbox service

        public void AddToolboxItem(ToolboxItem toolboxItem, string category)
        {
            if (toolboxItem == null) throw new ArgumentNullException("toolboxItem");
            var list = Tab(category ?? string.Empty);
            if (!list.Any(i => ReferenceEquals(i, toolboxItem))) list.Add(toolboxItem);
        }

        public void AddToolboxItem(ToolboxItem toolboxItem) { AddToolboxItem(toolboxItem, SelectedCategory ?? string.Empty); }

        public void RemoveToolboxItem(ToolboxItem toolboxItem, string category)
        {
            List<ToolboxItem> list;
            if (category != null && items.TryGetValue(category, out list)) list.RemoveAll(i => ReferenceEquals(i, toolboxItem));
            if (selected == toolboxItem) selected = null;
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem)
        {
            foreach (var list in items.Values) list.RemoveAll(i => ReferenceEquals(i, toolboxItem));
            if (selected == toolboxItem) selected = null;
        }

        public ToolboxItemCollection GetToolboxItems(string category) { return new ToolboxItemCollection(ItemsOf(category).ToArray()); }
        /// <summary>
        /// The designer host is ignored, so every designer gets the same items; Visual Studio gives
        /// the items of the category that go with that host.
        /// </summary>
        public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host) { return GetToolboxItems(category); }
        public ToolboxItemCollection GetToolboxItems() { return new ToolboxItemCollection(tabs.SelectMany(t => items[t]).ToArray()); }
        public ToolboxItemCollection GetToolboxItems(IDesignerHost host) { return GetToolboxItems(); }

        /// <summary>A toolbox item, or a data object of this toolbox that carries one.</summary>
        public bool IsToolboxItem(object serializedObject) { return serializedObject is ToolboxItem || serializedObject is ToolboxDataObject; }
        public bool IsToolboxItem(object serializedObject, IDesignerHost host) { return IsToolboxItem(serializedObject); }

        public ToolboxItem DeserializeToolboxItem(object serializedObject)
        {
            var data = serializedObject as ToolboxDataObject;
            return data != null ? data.Item : serializedObject as ToolboxItem;
        }

        public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host) { return DeserializeToolboxItem(serializedObject); }
        public object SerializeToolboxItem(ToolboxItem toolboxItem) { return new ToolboxDataObject(toolboxItem); }

        public ToolboxItem GetSelectedToolboxItem() { return selected; }
        public ToolboxItem GetSelectedToolboxItem(IDesignerHost host) { return selected; }
        public void SetSelectedToolboxItem(ToolboxItem toolboxItem) { selected = toolboxItem; }
        public void SelectedToolboxItemUsed() { selected = null; }

        public CategoryNameCollection CategoryNames { get { return new CategoryNameCollection(tabs.ToArray()); } }
        public string SelectedCategory { get; set; }
        /// <summary>
        /// Refresh does nothing here, and SetCursor never sets a cursor and always returns false;
        /// Visual Studio refreshes the state of the toolbox items and sets the cursor of the
        /// selected tool.
        /// </summary>
        public void Refresh() { }
        public bool SetCursor() { return false; }

        /// <summary>
        /// The filter attributes are ignored here, so any toolbox item counts as supported; Visual
        /// Studio checks the item's filter against them.
        /// </summary>
        public bool IsSupported(object serializedObject, System.Collections.ICollection filterAttributes) { return IsToolboxItem(serializedObject); }
        public bool IsSupported(object serializedObject, IDesignerHost host) { return IsToolboxItem(serializedObject); }
        /// <summary>
        /// Creators for data formats and linked toolbox items throw in this stub; Visual Studio
        /// supports them.
        /// </summary>
        public void AddCreator(ToolboxItemCreatorCallback creator, string format) { throw new NotImplementedException(); }
        public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host) { throw new NotImplementedException(); }
        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host) { throw new NotImplementedException(); }
        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host) { throw new NotImplementedException(); }
        public void RemoveCreator(string format) { throw new NotImplementedException(); }
        public void RemoveCreator(string format, IDesignerHost host) { throw new NotImplementedException(); }

        // The shell's toolbox

        public int AddTab(string lpszTab)
        {
            Tab(lpszTab);
            return VSConstants.S_OK;
        }

        public int AddTab2(string lpszTab, ref Guid guidPkg) { return AddTab(lpszTab); }
        /// <summary>
        /// The tab view and the package GUID are ignored here; the tab is added just as AddTab adds
        /// it, while Visual Studio keeps them for the tab.
        /// </summary>
        public int AddTabEx(string lpszTab, VSTBXTABVIEW tv) { return AddTab(lpszTab); }
        public int AddTabEx2(string lpszTab, VSTBXTABVIEW tv, ref Guid guidPkg) { return AddTab(lpszTab); }

        public int RemoveTab(string lpszTab)
        {
            if (!items.Remove(lpszTab)) return VSConstants.E_INVALIDARG;
            tabs.Remove(lpszTab);
            return VSConstants.S_OK;
        }

        public int EnumTabs(out IEnumToolboxTabs pEnum)
        {
            pEnum = new Enumerator<string>(tabs.ToList());
            return VSConstants.S_OK;
        }

        public int EnumItems(string lpszTab, out IEnumToolboxItems pEnum)
        {
            pEnum = new Enumerator<IOleDataObject>(ItemsOf(lpszTab).Select(i => (IOleDataObject)new ToolboxDataObject(i)).ToList());
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The item information in ptif, such as display text and bitmap, is ignored; Visual Studio
        /// shows the item with it.
        /// </summary>
        public int AddItem(IOleDataObject pDO, TBXITEMINFO[] ptif, string lpszTab)
        {
            var item = DeserializeToolboxItem(pDO);
            if (item == null) return VSConstants.E_INVALIDARG;
            AddToolboxItem(item, lpszTab);
            return VSConstants.S_OK;
        }

        public int AddItem2(IOleDataObject pDO, TBXITEMINFO[] ptif, string lpszTab, ref Guid guidPkg) { return AddItem(pDO, ptif, lpszTab); }

        public int RemoveItem(IOleDataObject pDO)
        {
            var item = DeserializeToolboxItem(pDO);
            if (item == null) return VSConstants.E_INVALIDARG;
            RemoveToolboxItem(item);
            return VSConstants.S_OK;
        }

        public int GetTab(out string pbstrTab)
        {
            pbstrTab = SelectedCategory;
            return VSConstants.S_OK;
        }

        public int SelectTab(string lpszTab)
        {
            SelectedCategory = lpszTab;
            return VSConstants.S_OK;
        }

        public int SelectItem(IOleDataObject pDO)
        {
            selected = DeserializeToolboxItem(pDO);
            return VSConstants.S_OK;
        }

        public int GetData(out IOleDataObject ppDO)
        {
            ppDO = selected == null ? null : new ToolboxDataObject(selected);
            return VSConstants.S_OK;
        }

        public int DataUsed()
        {
            selected = null;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// UpdateToolboxUI does nothing in this stub; in Visual Studio it updates the toolbox
        /// window.
        /// </summary>
        public int UpdateToolboxUI() { return VSConstants.S_OK; }

        int IVsToolbox2.SetCursor() { return VSConstants.S_FALSE; }
        int IVsToolbox.SetCursor() { return VSConstants.S_FALSE; }
        /// <summary>
        /// These members throw in this stub, so there is no toolbox window frame, data provider,
        /// ActiveX item or tab view here.
        /// </summary>
        public int GetFrame(out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
        public int RegisterDataProvider(IVsToolboxDataProvider pDP, out uint pdwProvider) { throw new NotImplementedException(); }
        public int UnregisterDataProvider(uint dwProvider) { throw new NotImplementedException(); }
        public int SetItemInfo(IOleDataObject pDO, TBXITEMINFO[] ptif) { throw new NotImplementedException(); }
        public int AddActiveXItem(ref Guid clsid, string lpszTab, IVsHierarchy pHierarchy) { throw new NotImplementedException(); }
        public int AddActiveXItem2(ref Guid clsid, string lpszTab, IVsHierarchy pHierarchy, ref Guid guidPkg) { throw new NotImplementedException(); }
        public int AddItemFromFile(string pszFilename, IVsHierarchy pHierSource, out int pfItemAdded) { throw new NotImplementedException(); }
        public int AddItemFromFile2(string pszFilename, IVsHierarchy pHierSource, ref Guid guidPkg, out int pfItemAdded) { throw new NotImplementedException(); }
        public int IsCurrentUser(IVsToolboxUser pUser, out int pfCurrent) { throw new NotImplementedException(); }
        public int SetTabView(string lpszTab, VSTBXTABVIEW tv) { throw new NotImplementedException(); }
        public int GetTabView(string lpszTab, VSTBXTABVIEW[] ptv) { throw new NotImplementedException(); }

        /// <summary>Hands out tab names or item data objects one after the other.</summary>
        private sealed class Enumerator<T> : IEnumToolboxTabs, IEnumToolboxItems
        {
            private readonly IList<T> list;
            private int position;

            public Enumerator(IList<T> list) { this.list = list; }

            private int Next(uint celt, T[] rgelt, out uint pceltFetched)
            {
                pceltFetched = 0;
                while (pceltFetched < celt && position < list.Count)
                    rgelt[pceltFetched++] = list[position++];
                return pceltFetched == celt ? VSConstants.S_OK : VSConstants.S_FALSE;
            }

            int IEnumToolboxTabs.Next(uint celt, string[] rgelt, out uint pceltFetched) { return Next(celt, (T[])(object)rgelt, out pceltFetched); }
            int IEnumToolboxItems.Next(uint celt, IOleDataObject[] rgelt, out uint pceltFetched) { return Next(celt, (T[])(object)rgelt, out pceltFetched); }

            public int Skip(uint celt)
            {
                position = Math.Min(list.Count, position + (int)celt);
                return VSConstants.S_OK;
            }

            public int Reset()
            {
                position = 0;
                return VSConstants.S_OK;
            }

            int IEnumToolboxTabs.Clone(out IEnumToolboxTabs ppenum) { ppenum = new Enumerator<T>(list) { position = position }; return VSConstants.S_OK; }
            int IEnumToolboxItems.Clone(out IEnumToolboxItems ppenum) { ppenum = new Enumerator<T>(list) { position = position }; return VSConstants.S_OK; }
        }
    }

    /// <summary>The data object of a toolbox item, as the shell's toolbox hands it out.</summary>
    public sealed class ToolboxDataObject : IOleDataObject
    {
        public ToolboxDataObject(ToolboxItem item) { Item = item; }

        public ToolboxItem Item { get; private set; }

        public void GetData(OLE.FORMATETC[] pformatetcIn, OLE.STGMEDIUM[] pRemoteMedium) { throw new NotImplementedException(); }
        public void GetDataHere(OLE.FORMATETC[] pFormatetc, OLE.STGMEDIUM[] pRemoteMedium) { throw new NotImplementedException(); }
        /// <summary>
        /// Every format is reported as unavailable and the other OLE members throw, so an OLE
        /// consumer cannot read the item; only this toolbox's DeserializeToolboxItem gets it back,
        /// while Visual Studio's toolbox data objects give their data through their formats.
        /// </summary>
        public int QueryGetData(OLE.FORMATETC[] pFormatetc) { return VSConstants.S_FALSE; }
        public int GetCanonicalFormatEtc(OLE.FORMATETC[] pformatectIn, OLE.FORMATETC[] pformatetcOut) { throw new NotImplementedException(); }
        public void SetData(OLE.FORMATETC[] pFormatetc, OLE.STGMEDIUM[] pmedium, int fRelease) { throw new NotImplementedException(); }
        public int EnumFormatEtc(uint dwDirection, out OLE.IEnumFORMATETC ppenumFormatEtc) { throw new NotImplementedException(); }
        public int DAdvise(OLE.FORMATETC[] pFormatetc, uint ADVF, OLE.IAdviseSink pAdvSink, out uint pdwConnection) { throw new NotImplementedException(); }
        public void DUnadvise(uint dwConnection) { throw new NotImplementedException(); }
        public int EnumDAdvise(out OLE.IEnumSTATDATA ppenumAdvise) { throw new NotImplementedException(); }
    }
}
