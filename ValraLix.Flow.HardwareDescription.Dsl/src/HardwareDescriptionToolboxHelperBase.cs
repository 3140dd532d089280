using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Drawing.Design;
using System.Windows.Forms;


namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Base for the HardwareDescription toolbox helper. It builds seven toolbox items on request
	/// and caches each by its ID, so the same instance comes back for the life of the helper's
	/// store.
	/// </summary>
	public abstract class HardwareDescriptionToolboxHelperBase
	{
		/// <summary>
		/// Toolbox filter string used for filtering the toolbox contents in the designer.
		/// Use this string for a ToolboxItemFilterAttribute 
		/// on any Toolbox item that you would like to include in this filtered toolbox.
		/// </summary>
		public const string ToolboxFilterString = "HardwareDescription.1.0";
		/// <summary>
		/// Connector items carry this second filter alongside the required toolbox filter. It uses
		/// the default filter type, so only the toolbox filter string is marked Require.
		/// </summary>
		public const string EnableableRelationshipFilterString = "EnableableRelationship.1.0";
		public const string CommentConnectorFilterString = "CommentConnector.1.0";

		private Store toolboxStore;
		private IServiceProvider sp;
		private Dictionary<string, ModelingToolboxItem> toolboxItemCache = new Dictionary<string, ModelingToolboxItem>();

		protected HardwareDescriptionToolboxHelperBase(IServiceProvider serviceProvider)
		{
			// Checked here because every later store creation and service lookup depends on this
			// provider.
			if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");
			this.sp = serviceProvider;
		}

		/// <summary>
		/// Service provider passed to the constructor.
		/// </summary>
		protected IServiceProvider ServiceProvider
		{
			get { return sp; }
		}

		public static string DefaultToolboxTabName
		{
			get
			{
				// Read with the current UI culture on every access, so it follows a culture
				// change. The same resource key names the tab for every item.
				return HardwareDescriptionDomainModel.SingletonResourceManager.GetString("HardwareDescriptionToolboxTab", System.Globalization.CultureInfo.CurrentUICulture);
			}

		}
		public static int DefaultToolboxTabToolboxItemsCount
		{
			// Must match the number of cases in GetToolboxItem(string, Store). There are seven,
			// with sort positions 1 through 7.
			get { return 7; }
		}

		/// <summary>
		/// Called by the infrastructure when it needs to populate the toolbox for any reason.
		/// </summary>
		public virtual IList<ModelingToolboxItem> CreateToolboxItems()
		{
			// Returns an empty list. Items are supplied one at a time through GetToolboxItemData
			// and GetToolboxItem instead.
			List<ModelingToolboxItem> result = new List<ModelingToolboxItem>();
			return result;
		}

		/// <summary>
		/// Creates an element toolbox prototype.
		/// </summary>
		/// <param name="store">Store for new element</param>
		/// <param name="domainClassId">Guid for the domain class that
		/// we want to create.</param>
		/// <returns>A prototype for the element.</returns>
		protected virtual ElementGroupPrototype CreateElementToolPrototype(Store store, Guid domainClassId)
		{
			// This method is intended to handle the special case where the domain class
			// we want to create is an element. Here we create an ElementGroupPrototype.
			ModelElement element = store.ElementFactory.CreateElement(domainClassId);
			// The prototype is built in the default partition of the given store. Here that is
			// always the toolbox store, since GetToolboxItem(string) passes it.
			ElementGroup elementGroup = new ElementGroup(store.DefaultPartition);
			elementGroup.AddGraph(element, true);
			return elementGroup.CreatePrototype();
		}

		/// <summary>
		/// Gets a toolbox item on demand based on the given item ID
		/// </summary>
		/// <param name="itemId">Id for the toolbox item to get</param>
		/// <param name="store">The root level Modeling Store</param>
		/// <returns>Toolbox Item that was requested</returns>
		public virtual ModelingToolboxItem GetToolboxItem(string itemId, Store store)
		{
			ModelingToolboxItem item = null;
			// A null or empty ID, a null store, or an ID that no case matches all give null.
			// GetToolboxItemData turns that null into an InvalidOperationException.
			if (string.IsNullOrEmpty(itemId)) { return null; }
			if (store == null) { return null; }
			ResourceManager resMan = HardwareDescriptionDomainModel.SingletonResourceManager;
			System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.CurrentUICulture;
			switch (itemId)
			{
				case "ValraLix.Flow.HardwareDescription.VariableToolboxItem":
					{
						// Arguments in order: ID, sort position within the tab, localized display
						// name, bitmap, tab ID, localized tab name, F1 keyword, localized tooltip,
						// prototype, filters. The tab ID and tab name are the same for all seven
						// items.
						item = new ModelingToolboxItem(
							"ValraLix.Flow.HardwareDescription.VariableToolboxItem",
							1,
							resMan.GetString("VariableToolboxItem", cultureInfo),
							(Bitmap)ImageHelper.GetImage(resMan.GetObject("VariableToolboxBitmap", cultureInfo)),
							"ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab",
							resMan.GetString("HardwareDescriptionToolboxTab", cultureInfo),
							"Variable",
							resMan.GetString("VariableToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, Variable.DomainClassId),
							new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(HardwareDescriptionToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require)}
						);
						break;
					}
				case "ValraLix.Flow.HardwareDescription.InputToolboxItem":
					{
						item = new ModelingToolboxItem(
							"ValraLix.Flow.HardwareDescription.InputToolboxItem",
							2,
							resMan.GetString("InputToolboxItem", cultureInfo),
							(Bitmap)ImageHelper.GetImage(resMan.GetObject("InputToolboxBitmap", cultureInfo)),
							"ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab",
							resMan.GetString("HardwareDescriptionToolboxTab", cultureInfo),
							"Input",
							resMan.GetString("InputToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, Input.DomainClassId),
							new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(HardwareDescriptionToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require)}
						);
						break;
					}
				case "ValraLix.Flow.HardwareDescription.OutputToolboxItem":
					{
						item = new ModelingToolboxItem(
							"ValraLix.Flow.HardwareDescription.OutputToolboxItem",
							3,
							resMan.GetString("OutputToolboxItem", cultureInfo),
							(Bitmap)ImageHelper.GetImage(resMan.GetObject("OutputToolboxBitmap", cultureInfo)),
							"ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab",
							resMan.GetString("HardwareDescriptionToolboxTab", cultureInfo),
							"Output",
							resMan.GetString("OutputToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, Output.DomainClassId),
							new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(HardwareDescriptionToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require)}
						);
						break;
					}
				case "ValraLix.Flow.HardwareDescription.EventToolboxItem":
					{
						item = new ModelingToolboxItem(
							"ValraLix.Flow.HardwareDescription.EventToolboxItem",
							4,
							resMan.GetString("EventToolboxItem", cultureInfo),
							(Bitmap)ImageHelper.GetImage(resMan.GetObject("EventToolboxBitmap", cultureInfo)),
							"ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab",
							resMan.GetString("HardwareDescriptionToolboxTab", cultureInfo),
							"Event",
							resMan.GetString("EventToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, Event.DomainClassId),
							new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(HardwareDescriptionToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require)}
						);
						break;
					}
				case "ValraLix.Flow.HardwareDescription.EnableableRelationshipToolboxItem":
					{
						// Connector tools have no element prototype, so they pass null instead of
						// calling CreateElementToolPrototype. They add a second filter so the
						// connector can be picked out separately from the element tools.
						item = new ModelingToolboxItem(
							"ValraLix.Flow.HardwareDescription.EnableableRelationshipToolboxItem",
							5,
							resMan.GetString("EnableableRelationshipToolboxItem", cultureInfo),
							(Bitmap)ImageHelper.GetImage(resMan.GetObject("EnableableRelationshipToolboxBitmap", cultureInfo)),
							"ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab",
							resMan.GetString("HardwareDescriptionToolboxTab", cultureInfo),
							"EnableableRelationship",
							resMan.GetString("EnableableRelationshipToolboxTooltip", cultureInfo),
							(ElementGroupPrototype)null,
							new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(HardwareDescriptionToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(HardwareDescriptionToolboxHelperBase.EnableableRelationshipFilterString)}
						);
						break;
					}
				case "ValraLix.Flow.HardwareDescription.CommentToolboxItem":
					{
						item = new ModelingToolboxItem(
							"ValraLix.Flow.HardwareDescription.CommentToolboxItem",
							6,
							resMan.GetString("CommentToolboxItem", cultureInfo),
							(Bitmap)ImageHelper.GetImage(resMan.GetObject("CommentToolboxBitmap", cultureInfo)),
							"ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab",
							resMan.GetString("HardwareDescriptionToolboxTab", cultureInfo),
							"Comment",
							resMan.GetString("CommentToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, Comment.DomainClassId),
							new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(HardwareDescriptionToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require)}
						);
						break;
					}
				case "ValraLix.Flow.HardwareDescription.CommentConnectorToolboxItem":
					{
						// Same shape as the other connector item, using its own filter string.
						item = new ModelingToolboxItem(
							"ValraLix.Flow.HardwareDescription.CommentConnectorToolboxItem",
							7,
							resMan.GetString("CommentConnectorToolboxItem", cultureInfo),
							(Bitmap)ImageHelper.GetImage(resMan.GetObject("CommentConnectorToolboxBitmap", cultureInfo)),
							"ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab",
							resMan.GetString("HardwareDescriptionToolboxTab", cultureInfo),
							"CommentConnector",
							resMan.GetString("CommentConnectorToolboxTooltip", cultureInfo),
							(ElementGroupPrototype)null,
							new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(HardwareDescriptionToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(HardwareDescriptionToolboxHelperBase.CommentConnectorFilterString)}
						);
						break;
					}
			}
			return item;
		}

		/// <summary>
		/// Store used to create the toolbox items. Cleaned up on domain unload or process exit.
		/// </summary>
		protected Store ToolboxStore
		{
			get
			{
				if (this.toolboxStore == null)
				{
					this.toolboxStore = new Store(ServiceProvider, new Type[0]);
					// Disposes the store and clears the field. If the property is read after this,
					// a fresh store is built and its domain models are loaded again. Cached items
					// still refer to prototypes made in the old store.
					EventHandler cleanUp = delegate(object o, EventArgs e)
					{
						if (this.toolboxStore != null)
						{
							this.toolboxStore.Dispose();
						}
						this.toolboxStore = null;
					};
					// Both events share one handler. The null check inside it means that if both
					// fire, the store is disposed only once.
					AppDomain.CurrentDomain.ProcessExit += cleanUp.Invoke;
					AppDomain.CurrentDomain.DomainUnload += cleanUp.Invoke;
					// This reads the property again, but the field is already set at this point,
					// so no second store is created. Domain models are loaded once per new store.
					ToolboxStore.LoadDomainModels(typeof(HardwareDescriptionDomainModel));
				}
				return this.toolboxStore;
			}
		}

		/// <summary>
		/// Use the item cache to get get the specified tool box item. The cache uses the stores partition.
		/// </summary>
		private ModelingToolboxItem GetToolboxItem(string itemId)
		{
			ModelingToolboxItem result;
			// The result is cached even when it is null, so an unrecognized ID is looked up only
			// once. After that it resolves to null from the cache without opening a transaction.
			if (!this.toolboxItemCache.TryGetValue(itemId, out result))
			{
				// Need to create a transaction to get the items.  We don't want to use one transaction for the whole toolbox
				// because we don't want it be rolled back in the case of an error going through one of the tools.

				using (Transaction t = this.ToolboxStore.TransactionManager.BeginTransaction("CreateToolboxItems"))
				{
					// Element prototypes are created inside this per-item transaction, because
					// creating elements in the store needs an open transaction. ToolboxStore is
					// passed rather than the caller's store, so every cached item belongs to the
					// helper's own store.
					this.toolboxItemCache[itemId] = result = this.GetToolboxItem(itemId, this.ToolboxStore);
				}
			}
			return result;
		}

		/// <summary>
		/// Gets the toolbox item data for the specified item ID
		/// </summary>
		/// <param name="itemId">The item ID to get</param>
		/// <param name="format">The format to get data for</param>
		/// <returns>The toolbox item data.</returns>
		/// <exception cref="InvalidOperationException">This method will raise an InvalidOperationException if the
		/// specified <paramref name="itemId"/> is not a recognized toolbox item ID.</exception>
		public virtual object GetToolboxItemData(string itemId, DataFormats.Format format)
		{
			ModelingToolboxItem toolboxItem = null;
			ResourceManager resMan = HardwareDescriptionDomainModel.SingletonResourceManager;
			System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.CurrentUICulture;
			// Goes through the cache, so asking for several formats of the same item reuses one
			// ModelingToolboxItem.
			toolboxItem = this.GetToolboxItem(itemId);
			if (toolboxItem != null)
			{
				ToolboxItemContainer container = new ToolboxItemContainer(toolboxItem);
				IDataObject toolData = container.ToolboxData;
				// Only formats that the container's data object already reports are returned;
				// nothing is converted.
				if (toolData.GetDataPresent(format.Name))
				{
					return toolData.GetData(format.Name);
				}
				else
				{
					// The resource string is expected to hold a {0} placeholder, which receives
					// the format name. For example, asking for an unknown format named "X" puts
					// "X" into the message.
					string exceptionMessage = resMan.GetString(@"UnsupportedToolboxFormat", cultureInfo);
					throw new InvalidOperationException(string.Format(cultureInfo, exceptionMessage, format.Name));
				}
			}
			else
			{
				// Raised for an empty or unknown ID, including a repeat request that is answered
				// from the cached null.
				string exceptionMessage = resMan.GetString(@"UnresolvedToolboxItem", cultureInfo);
				throw new InvalidOperationException(string.Format(cultureInfo, exceptionMessage, itemId));
			}
		}

	}
}
