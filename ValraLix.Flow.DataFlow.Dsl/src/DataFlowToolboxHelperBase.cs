using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Base class for providing and handling toolbox items.
	/// </summary>
	public abstract class DataFlowToolboxHelperBase
	{
		// Values that represent toolbox filter strings
		public const string ToolboxFilterString = "DataFlow.1.0";
		public const string ConnectionFilterString = "Connection.1.0";
		public const string FormulaFilterString = "Formula.1.0";
		public const string CodeblockFilterString = "Codeblock.1.0";
		public const string CommentFilterString = "Comment.1.0";
		public const string CommentConnectionFilterString = "CommentConnection.1.0";

		private Microsoft.VisualStudio.Modeling.Store toolboxStore;
		private IServiceProvider sp;
		private Dictionary<string, Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem> toolboxItemCache = new Dictionary<string, Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem>();

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFlowToolboxHelperBase"/> class.
		/// </summary>
		/// <param name="serviceProvider">A service provider to load and resolve domain models from.</param>
		protected DataFlowToolboxHelperBase(IServiceProvider serviceProvider)
		{
			if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");
			sp = serviceProvider;
		}
		
		/// <summary>
		/// Gets the service provider.
		/// </summary>
		protected IServiceProvider ServiceProvider
		{
			get
			{
				return this.sp;
			}
		}
		
		/// <summary>
		/// Gets the name of the default tab displayed in the Toolbox.
		/// </summary>
		public static string DefaultToolboxTabName
		{
			get
			{
				return DataFlowDomainModel.SingletonResourceManager.GetString("DataFlowToolboxTab", System.Globalization.CultureInfo.CurrentUICulture);
			}
		}
		
		/// <summary>
		/// Gets the number of items in the default toolbox tab.
		/// </summary>
		public static int DefaultToolboxTabToolboxItemsCount
		{
			get
			{
				// This must match the number of cases in GetToolboxItem, which is five:
				// Connection, Formula, Codeblock, Comment and CommentConnection.
				return 5;
			}
		}
		
		/// <summary>
		/// Creates the complete list of all <see cref="T:ModelingToolboxItem"/> instances which represent domain-specific tools.
		/// </summary>
		/// <returns>The list of all <see cref="T:ModelingToolboxItem"/> instances which represent domain-specific tools.</returns>
		public virtual IList<Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem> CreateToolboxItems()
		{
			// The base class adds nothing; derived helpers append their own items.
			List<Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem> result = new List<Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem>();
			return result;
		}
		
		/// <summary>
		/// Create an instance of ElementGroupPrototype that defines an element of the specified domain class.
		/// </summary>
		/// <param name="store">The store associated with the toolbox helper.</param>
		/// <param name="domainClassId">The identifier of the type of element that the prototype should define.</param>
		/// <returns>An ElementGroupPrototype that defines an element of type domainClassId.</returns>
		protected virtual Microsoft.VisualStudio.Modeling.ElementGroupPrototype CreateElementToolPrototype(Microsoft.VisualStudio.Modeling.Store store, Guid domainClassId)
		{
			Microsoft.VisualStudio.Modeling.ModelElement element = store.ElementFactory.CreateElement(domainClassId);
			Microsoft.VisualStudio.Modeling.ElementGroup group = new Microsoft.VisualStudio.Modeling.ElementGroup(store.DefaultPartition);
			// Passing true to AddGraph also takes in the element's embedded children, so the
			// prototype carries the whole subtree.
			group.AddGraph(element, true);
			return group.CreatePrototype();
		}
		
		/// <summary>
		/// Create a ModelingToolboxItem instance for the specified toolbox item ID.
		/// </summary>
		/// <param name="itemId">The toolbox item identifier.</param>
		/// <param name="store">
		/// <para>The store with all required domain models currently loaded.</para>
		/// <para>It is the responsibility of the caller to load the domain models required by the DSL, and to
		/// add existing domain models as well (for instance, if the user tries to drag a tool onto a diagram
		/// surface, we could load the DataFlowDomainModel domain model along with the
		/// <see cref="T:Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel"/> and pass it
		/// to this method).</para>
		/// </param>
		/// <returns>A ModelingToolboxItem instance.</returns>
		public virtual Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem GetToolboxItem(string itemId, Microsoft.VisualStudio.Modeling.Store store)
		{
			Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem toolboxItem = null;
			
			// A missing id or store gives null instead of an exception, and so does an unknown id
			// that falls through the switch.
			if (string.IsNullOrEmpty(itemId)) return null;
			if (store == null) return null;
			
			System.Resources.ResourceManager resmgr = DataFlowDomainModel.SingletonResourceManager;
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;
			
			switch (itemId)
			{
				case "ValraLix.Flow.DataFlow.ConnectionToolboxItem":
					{
						string serializerId = "ValraLix.Flow.DataFlow.ConnectionToolboxItem";
						int sortOrder = 1;
						string displayName = resmgr.GetString("ConnectionToolboxItem", culture);
						System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(resmgr.GetObject("ConnectionToolboxBitmap", culture));
						string tabId = "ValraLix.Flow.DataFlow.DataFlowToolboxTab";
						string tabName = resmgr.GetString("DataFlowToolboxTab", culture);
						string groupName = "Connection";
						string tooltip = resmgr.GetString("ConnectionToolboxTooltip", culture);
						// Connection tools have no prototype because they create links, not
						// elements.
						toolboxItem = new Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem(
							serializerId,
							sortOrder,
							displayName,
							bitmap,
							tabId,
							tabName,
							groupName,
							tooltip,
							null,
							new ToolboxItemFilterAttribute[] {
								new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), 
								new ToolboxItemFilterAttribute(ConnectionFilterString)
							});
						break;
					}
				case "ValraLix.Flow.DataFlow.FormulaToolboxItem":
					{
						string serializerId = "ValraLix.Flow.DataFlow.FormulaToolboxItem";
						int sortOrder = 2;
						string displayName = resmgr.GetString("FormulaToolboxItem", culture);
						System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(resmgr.GetObject("FormulaToolboxBitmap", culture));
						string tabId = "ValraLix.Flow.DataFlow.DataFlowToolboxTab";
						string tabName = resmgr.GetString("DataFlowToolboxTab", culture);
						string groupName = "Formula";
						string tooltip = resmgr.GetString("FormulaToolboxTooltip", culture);
						Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype = CreateElementToolPrototype(store, Formula.DomainClassId);
						toolboxItem = new Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem(
							serializerId,
							sortOrder,
							displayName,
							bitmap,
							tabId,
							tabName,
							groupName,
							tooltip,
							prototype,
							new ToolboxItemFilterAttribute[] {
								new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), 
								new ToolboxItemFilterAttribute(FormulaFilterString)
							});
						break;
					}
				case "ValraLix.Flow.DataFlow.CodeblockToolboxItem":
					{
						string serializerId = "ValraLix.Flow.DataFlow.CodeblockToolboxItem";
						int sortOrder = 3;
						string displayName = resmgr.GetString("CodeblockToolboxItem", culture);
						System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(resmgr.GetObject("CodeblockToolboxBitmap", culture));
						string tabId = "ValraLix.Flow.DataFlow.DataFlowToolboxTab";
						string tabName = resmgr.GetString("DataFlowToolboxTab", culture);
						string groupName = "Codeblock";
						string tooltip = resmgr.GetString("CodeblockToolboxTooltip", culture);
						Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype = CreateElementToolPrototype(store, CodeBlock.DomainClassId);
						toolboxItem = new Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem(
							serializerId,
							sortOrder,
							displayName,
							bitmap,
							tabId,
							tabName,
							groupName,
							tooltip,
							prototype,
							new ToolboxItemFilterAttribute[] {
								new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), 
								new ToolboxItemFilterAttribute(CodeblockFilterString)
							});
						break;
					}
				case "ValraLix.Flow.DataFlow.CommentToolboxItem":
					{
						string serializerId = "ValraLix.Flow.DataFlow.CommentToolboxItem";
						int sortOrder = 4;
						string displayName = resmgr.GetString("CommentToolboxItem", culture);
						System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(resmgr.GetObject("CommentToolboxBitmap", culture));
						string tabId = "ValraLix.Flow.DataFlow.DataFlowToolboxTab";
						string tabName = resmgr.GetString("DataFlowToolboxTab", culture);
						string groupName = "Comment";
						string tooltip = resmgr.GetString("CommentToolboxTooltip", culture);
						Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype = CreateElementToolPrototype(store, Comment.DomainClassId);
						toolboxItem = new Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem(
							serializerId,
							sortOrder,
							displayName,
							bitmap,
							tabId,
							tabName,
							groupName,
							tooltip,
							prototype,
							new ToolboxItemFilterAttribute[] {
								new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), 
								new ToolboxItemFilterAttribute(CommentFilterString)
							});
						break;
					}
				case "ValraLix.Flow.DataFlow.CommentConnectionToolboxItem":
					{
						string serializerId = "ValraLix.Flow.DataFlow.CommentConnectionToolboxItem";
						int sortOrder = 5;
						string displayName = resmgr.GetString("CommentConnectionToolboxItem", culture);
						System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(resmgr.GetObject("CommentConnectionToolboxBitmap", culture));
						string tabId = "ValraLix.Flow.DataFlow.DataFlowToolboxTab";
						string tabName = resmgr.GetString("DataFlowToolboxTab", culture);
						string groupName = "CommentConnection";
						string tooltip = resmgr.GetString("CommentConnectionToolboxTooltip", culture);
						toolboxItem = new Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem(
							serializerId,
							sortOrder,
							displayName,
							bitmap,
							tabId,
							tabName,
							groupName,
							tooltip,
							null,
							new ToolboxItemFilterAttribute[] {
								new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), 
								new ToolboxItemFilterAttribute(CommentConnectionFilterString)
							});
						break;
					}
			}
		
			return toolboxItem;
		}
		
		/// <summary>
		/// Gets the private store with access to all domain models for creating toolbox items.
		/// </summary>
		protected Microsoft.VisualStudio.Modeling.Store ToolboxStore
		{
			get
			{
				if (toolboxStore == null)
				{
					toolboxStore = new Microsoft.VisualStudio.Modeling.Store(ServiceProvider);
					// The store is disposed when the process exits or the AppDomain unloads, and
					// the field is cleared so a later access would build a new store.
					EventHandler handler = (o, e) => { if (toolboxStore != null) { toolboxStore.Dispose(); } toolboxStore = null; };
					AppDomain.CurrentDomain.ProcessExit += handler;
					AppDomain.CurrentDomain.DomainUnload += handler;
					// Domain models are loaded after the handlers are attached, so the store is
					// still disposed if loading throws.
					toolboxStore.LoadDomainModels(typeof(DataFlowDomainModel));
				}
				return toolboxStore;
			}
		}

		/// <summary>
		/// Gets the <see cref="T:ModelingToolboxItem"/> instance for the specified toolbox item ID.
		/// </summary>
		/// <param name="itemId">Identifier for the toolbox item.</param>
		/// <returns>The <see cref="T:ModelingToolboxItem"/> instance.</returns>
		private Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem GetToolboxItem(string itemId)
		{
			Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem cachedItem = null;
			// Unknown ids are cached too, as null, so repeated failing lookups do not open new
			// transactions.
			if (!toolboxItemCache.TryGetValue(itemId, out cachedItem))
			{
				Microsoft.VisualStudio.Modeling.Store store = ToolboxStore;
				// The transaction is never committed, so disposing it rolls back the prototype
				// elements created in the shared toolbox store.
				using (Microsoft.VisualStudio.Modeling.Transaction t = store.TransactionManager.BeginTransaction("CreateToolboxItems"))
				{
					toolboxItemCache[itemId] = cachedItem = GetToolboxItem(itemId, store);
				}
			}
			return cachedItem;
		}

		/// <summary>
		/// Gets the toolbox item data for the specified toolbox item ID, rendered to the specified format.
		/// </summary>
		/// <param name="itemId">Identifier for the toolbox item.</param>
		/// <param name="format">Toolbox data format to REnder in.</param>
		/// <returns>Opaque data representing the toolbox item.</returns>
		public virtual object GetToolboxItemData(string itemId, DataFormats.Format format)
		{
			Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem toolboxItem = null;
			System.Resources.ResourceManager resmgr = DataFlowDomainModel.SingletonResourceManager;
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;
			
			
			toolboxItem = GetToolboxItem(itemId);
			if (toolboxItem != null)
			{
				System.Drawing.Design.ToolboxItemContainer container = new System.Drawing.Design.ToolboxItemContainer(toolboxItem);
				IDataObject data = container.ToolboxData;
				// Throws if the item cannot supply the requested format, and also when the item id
				// did not resolve.
				if (data.GetDataPresent(format.Name))
				{
					return data.GetData(format.Name);
				}
				string message = resmgr.GetString("UnsupportedToolboxFormat", culture);
				throw new System.InvalidOperationException(string.Format(culture, message, format.Name));
			}
			else
			{
				string message = resmgr.GetString("UnresolvedToolboxItem", culture);
				throw new System.InvalidOperationException(string.Format(culture, message, itemId));
			}
		}
	}
}
