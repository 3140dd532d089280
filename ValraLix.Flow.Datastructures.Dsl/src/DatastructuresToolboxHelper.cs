using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// This class services as a helper for registering tools in the toolbox at the
	/// appropriate time for this domain model.
	/// </summary>
	public abstract class DatastructuresToolboxHelperBase
	{
	#region Constructor, domain model fields and properties
		/// <summary>
		/// Constructor for the DatastructuresToolboxHelperBase class
		/// </summary>
		/// <param name="serviceProvider">The host service provider.</param>
		protected DatastructuresToolboxHelperBase( IServiceProvider serviceProvider )
		{
			// The provider is required up front because the toolbox store is later built from it.
			if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");
			this.sp = serviceProvider;
		}

		/// <summary>
		/// The host service provider.
		/// </summary>
		protected IServiceProvider ServiceProvider
		{
			get
			{
				return this.sp;
			}
		}

		/// <summary>
		/// The store used to get the tool item data.
		/// </summary>
		private Store toolboxStore;

		/// <summary>
		/// The default search filter for the Datastructures tool tab
		/// </summary>
        public const string ToolboxFilterString = "Datastructures.1.0";

		/// <summary>
		/// The link creation search filter for the Datastructures tool tab
		/// </summary>
        public const string CommentConnectionFilterString = "CommentConnection.1.0";

		/// <summary>
		/// The host service provider
		/// </summary>
		private IServiceProvider sp;

		/// <summary>
		/// The dictionary of cached toolbox items
		/// </summary>
		private Dictionary<string, ModelingToolboxItem> toolboxItemCache = new Dictionary<string, ModelingToolboxItem>();
		#endregion

		#region DefaultTabDescription
		/// <summary>
		/// The name of the Datastructures tool tab
		/// </summary>
		public static string DefaultToolboxTabName
		{
			get 
			{
				// The tab name is read from resources in the current UI culture, so it changes
				// with the Visual Studio language.
				return DatastructuresDomainModel.SingletonResourceManager.GetString("DatastructuresToolboxTab", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary> Gets the number of Datastructures toolbox items </summary>
		/// <value> The number of the Datastructures toolbox items </value>
		/// <remarks> This value should match the number of items you place in the Datastructures toolbox tab. If it doesn't, you may experience problems using toolbox Ctrl+N and Shift+TabKey shortcuts</remarks>
		public static int DefaultToolboxTabToolboxItemsCount
		{
			get { return 6; }
		}
		#endregion

		#region Toolbox item creation code
		/// <summary>
		/// Creates the Datastructures toolbox items
		/// </summary>
		/// <returns> The ModelingToolboxItems (usually ModelingToolboxItems)
		/// specific to this domain model. By default, defined entries are of type label, menu, and tool.</returns>
		public virtual IList<ModelingToolboxItem> CreateToolboxItems() 
		{
			List<ModelingToolboxItem> toolboxItems = new List<ModelingToolboxItem>();

			return toolboxItems;
		}

		/// <summary>
		/// Creates a Guid based on the given ElementClass Guid and adds it as a prototype element
		/// to a new ElementGroup.  The prototype ElementGroup will be used by the ToolboxItem to 
		/// create elements of the type given in the parameter.
		/// This is a helper method to convert from a ModelElement's Id to the ElementGroupPrototype 
		/// that's used by a ToolboxItem.
		/// </summary>
		/// <param name="store"></param>
		/// <param name="domainClassId"></param>
		/// <returns></returns>
		protected virtual ElementGroupPrototype CreateElementToolPrototype(Store store, Guid domainClassId)
		{
			// The element is created in the toolbox store passed in, not in a user's model.
			// AddGraph with true also pulls in the element's embedded children, so the prototype
			// holds the whole graph.
			ModelElement modelElement = store.ElementFactory.CreateElement(domainClassId);
			ElementGroup elementGroup = new ElementGroup(store.DefaultPartition);
			elementGroup.AddGraph(modelElement, true);
			return elementGroup.CreatePrototype();
		}

		/// <summary>Returns the ToolboxItem for the given domain model element.</summary>
		/// <param name="itemId">The PersistId tag of the ToolboxItem being requested.</param>
		/// <param name="store">The store used to create the ModelElements.</param>
		/// <returns>A ToolboxItem definition for the given ModelElement.</returns>
		public virtual ModelingToolboxItem GetToolboxItem(string itemId, Store store)
		{
			ModelingToolboxItem tbItem = null;
			// An empty or null id, or a null store, yields null rather than an exception.
			if (string.IsNullOrEmpty(itemId))
				return null;
			if (store == null)
				return null;

			ResourceManager resources = DatastructuresDomainModel.SingletonResourceManager;
			CultureInfo culture = CultureInfo.CurrentUICulture;
			// Each case key must equal the persistId inside it, because the cache and the toolbox
			// look items up by that string. An id matching no case leaves tbItem null.
			switch (itemId)
			{
				case "ValraLix.Flow.Datastructures.VariableToolboxItem":
					#region Variable toolbox item
					{
						string persistId = "ValraLix.Flow.Datastructures.VariableToolboxItem";
						// Tool item ids run 1 to 6 across the six cases.
						// DefaultToolboxTabToolboxItemsCount returns 6 to match them.
						int toolItemId = 1;
						string name = resources.GetString("VariableToolboxItem", culture);
						Bitmap bitmap = (Bitmap)ImageHelper.GetImage(resources.GetObject("VariableToolboxBitmap", culture));
						// Every item uses the same tab id and the same localized tab name, so all
						// six land in one tab. The name uses the same resource key as
						// DefaultToolboxTabName.
						string tabDescriptionId = "ValraLix.Flow.Datastructures.DatastructuresToolboxTab";
						string tabDescriptionName = resources.GetString("DatastructuresToolboxTab", culture);
						string domainClassId = "Variable";
						string description = resources.GetString("VariableToolboxTooltip", culture);
                        ElementGroupPrototype prototype = this.CreateElementToolPrototype(store, Variable.DomainClassId);
						// With Require, the item is offered only to designers that declare the
						// same filter string, "Datastructures.1.0".
						ToolboxItemFilterAttribute[] filterAttributes = new ToolboxItemFilterAttribute[] {
								new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)};
						tbItem = new ModelingToolboxItem(persistId,
							toolItemId, name, bitmap, tabDescriptionId, tabDescriptionName, domainClassId, description, 
							prototype, filterAttributes);
					}
					#endregion
					break;
				case "ValraLix.Flow.Datastructures.RecordToolboxItem":
					#region Record toolbox item
					{
						string persistId = "ValraLix.Flow.Datastructures.RecordToolboxItem";
						int toolItemId = 2;
						string name = resources.GetString("RecordToolboxItem", culture);
						Bitmap bitmap = (Bitmap)ImageHelper.GetImage(resources.GetObject("RecordToolboxBitmap", culture));
						string tabDescriptionId = "ValraLix.Flow.Datastructures.DatastructuresToolboxTab";
						string tabDescriptionName = resources.GetString("DatastructuresToolboxTab", culture);
						string domainClassId = "Record";
						string description = resources.GetString("RecordToolboxTooltip", culture);
                        ElementGroupPrototype prototype = this.CreateElementToolPrototype(store, Record.DomainClassId);
						ToolboxItemFilterAttribute[] filterAttributes = new ToolboxItemFilterAttribute[] {
								new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)};
						tbItem = new ModelingToolboxItem(persistId,
							toolItemId, name, bitmap, tabDescriptionId, tabDescriptionName, domainClassId, description, 
							prototype, filterAttributes);
					}
					#endregion
					break;
				case "ValraLix.Flow.Datastructures.OutputEventToolboxItem":
					#region OutputEvent toolbox item
					{
						string persistId = "ValraLix.Flow.Datastructures.OutputEventToolboxItem";
						int toolItemId = 3;
						string name = resources.GetString("OutputEventToolboxItem", culture);
						Bitmap bitmap = (Bitmap)ImageHelper.GetImage(resources.GetObject("OutputEventToolboxBitmap", culture));
						string tabDescriptionId = "ValraLix.Flow.Datastructures.DatastructuresToolboxTab";
						string tabDescriptionName = resources.GetString("DatastructuresToolboxTab", culture);
						string domainClassId = "OutputEvent";
						string description = resources.GetString("OutputEventToolboxTooltip", culture);
                        ElementGroupPrototype prototype = this.CreateElementToolPrototype(store, OutputEvent.DomainClassId);
						ToolboxItemFilterAttribute[] filterAttributes = new ToolboxItemFilterAttribute[] {
								new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)};
						tbItem = new ModelingToolboxItem(persistId,
							toolItemId, name, bitmap, tabDescriptionId, tabDescriptionName, domainClassId, description, 
							prototype, filterAttributes);
					}
					#endregion
					break;
				case "ValraLix.Flow.Datastructures.FunctionToolboxItem":
					#region Function toolbox item
					{
						string persistId = "ValraLix.Flow.Datastructures.FunctionToolboxItem";
						int toolItemId = 4;
						string name = resources.GetString("FunctionToolboxItem", culture);
						Bitmap bitmap = (Bitmap)ImageHelper.GetImage(resources.GetObject("FunctionToolboxBitmap", culture));
						string tabDescriptionId = "ValraLix.Flow.Datastructures.DatastructuresToolboxTab";
						string tabDescriptionName = resources.GetString("DatastructuresToolboxTab", culture);
						string domainClassId = "Function";
						string description = resources.GetString("FunctionToolboxTooltip", culture);
                        ElementGroupPrototype prototype = this.CreateElementToolPrototype(store, Function.DomainClassId);
						ToolboxItemFilterAttribute[] filterAttributes = new ToolboxItemFilterAttribute[] {
								new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)};
						tbItem = new ModelingToolboxItem(persistId,
							toolItemId, name, bitmap, tabDescriptionId, tabDescriptionName, domainClassId, description, 
							prototype, filterAttributes);
					}
					#endregion
					break;
				case "ValraLix.Flow.Datastructures.CommentToolboxItem":
					#region Comment toolbox item
					{
						string persistId = "ValraLix.Flow.Datastructures.CommentToolboxItem";
						int toolItemId = 5;
						string name = resources.GetString("CommentToolboxItem", culture);
						Bitmap bitmap = (Bitmap)ImageHelper.GetImage(resources.GetObject("CommentToolboxBitmap", culture));
						string tabDescriptionId = "ValraLix.Flow.Datastructures.DatastructuresToolboxTab";
						string tabDescriptionName = resources.GetString("DatastructuresToolboxTab", culture);
						string domainClassId = "Comment";
						string description = resources.GetString("CommentToolboxTooltip", culture);
                        ElementGroupPrototype prototype = this.CreateElementToolPrototype(store, Comment.DomainClassId);
						ToolboxItemFilterAttribute[] filterAttributes = new ToolboxItemFilterAttribute[] {
								new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)};
						tbItem = new ModelingToolboxItem(persistId,
							toolItemId, name, bitmap, tabDescriptionId, tabDescriptionName, domainClassId, description, 
							prototype, filterAttributes);
					}
					#endregion
					break;
				case "ValraLix.Flow.Datastructures.CommentConnectionToolboxItem":
					#region CommentConnection toolbox item
					{
						string persistId = "ValraLix.Flow.Datastructures.CommentConnectionToolboxItem";
						int toolItemId = 6;
						string name = resources.GetString("CommentConnectionToolboxItem", culture);
						Bitmap bitmap = (Bitmap)ImageHelper.GetImage(resources.GetObject("CommentConnectionToolboxBitmap", culture));
						string tabDescriptionId = "ValraLix.Flow.Datastructures.DatastructuresToolboxTab";
						string tabDescriptionName = resources.GetString("DatastructuresToolboxTab", culture);
						string domainClassId = "CommentConnection";
						string description = resources.GetString("CommentConnectionToolboxTooltip", culture);
						// The comment link tool creates a connection instead of dropping an
						// element, so it carries no prototype. Its second filter uses the
						// attribute's default filter type, so only the first one is required.
						ToolboxItemFilterAttribute[] filterAttributes = new ToolboxItemFilterAttribute[] {
								new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), 
								new ToolboxItemFilterAttribute(CommentConnectionFilterString)};
						tbItem = new ModelingToolboxItem(persistId,
							toolItemId, name, bitmap, tabDescriptionId, tabDescriptionName, domainClassId, description, 
							null, filterAttributes);
					}
					#endregion
					break;
			}
			return tbItem;
		}

		/// <summary>
		/// The toolbox store used to create the toolbox items.
		/// </summary>
		protected Store ToolboxStore
		{
			get
			{
				// The store is created lazily on first use and then shared by every cached toolbox
				// item this helper builds.
				if (this.toolboxStore == null)
				{
					this.toolboxStore = new Store(this.ServiceProvider);
					// The same delegate is hooked to both ProcessExit and DomainUnload. Whichever
					// event fires first disposes the store and clears the field, so the second
					// call finds null and does not dispose it again.
					EventHandler cleanup = null; // handle closures
					cleanup = delegate {
						if (this.toolboxStore != null)
							this.toolboxStore.Dispose();
						this.toolboxStore = null;
					};
					AppDomain.CurrentDomain.ProcessExit += cleanup;
					AppDomain.CurrentDomain.DomainUnload += cleanup;
					// Domain models must be loaded before any prototype is built, because
					// ElementFactory.CreateElement resolves the domain class ids (Variable,
					// Record, and so on) against the models loaded in this store.
					this.toolboxStore.LoadDomainModels(typeof(DatastructuresDomainModel));
				}
				return this.toolboxStore;
			}
		}

		/// <summary>
		/// Cached retrieval function for the ToolboxItem given by its PersistId.
		/// </summary>
		private ModelingToolboxItem GetToolboxItem(string itemId)
		{
			ModelingToolboxItem tbItem = null;
            // The dictionary lookup throws ArgumentNullException for a null itemId. The public
            // overload instead returns null for null or empty ids.
            if (!this.toolboxItemCache.TryGetValue(itemId, out tbItem))
            {
                Store store = this.ToolboxStore;
                // Creating prototype elements changes the store, so a transaction must be open. It
                // is never committed, so disposing it rolls back the scratch elements. The
                // prototype survives because CreatePrototype captures the element group as its own
                // data.
                using (Transaction t = store.TransactionManager.BeginTransaction("CreateToolboxItems"))
                {
                    // A null result for an unknown id is cached as well. Later calls with that id
                    // return null straight from the cache without building anything, and
                    // GetToolboxItemData then throws.
                    this.toolboxItemCache[itemId] = tbItem = this.GetToolboxItem(itemId, store);
                }
            }
			return tbItem;
		}

		/// <summary>Gets the toolbox data for the tool.</summary>
		/// <param name="itemId">The PersistId tag of the ToolboxItem to use in order to create an element.</param>
		/// <param name="format">The Format of the data being retrieved.</param>
		/// <returns>The toolbox data, or null if the tool cannot provide data in the specified format.</returns>
		public virtual object GetToolboxItemData(string itemId, DataFormats.Format format)
		{
			ModelingToolboxItem item = null;
			ResourceManager resources = DatastructuresDomainModel.SingletonResourceManager;
			CultureInfo culture = CultureInfo.CurrentUICulture;
			item = GetToolboxItem(itemId);
			if (item != null)
			{
				// The container wraps the item so its drag-and-drop data can be read as an
				// IDataObject keyed by format name.
				System.Drawing.Design.ToolboxItemContainer container = new System.Drawing.Design.ToolboxItemContainer(item);
				IDataObject iDataObject = (IDataObject)container.ToolboxData;
				// Formats are matched by name only. A format the item does not offer raises
				// InvalidOperationException, with the format name put into the localized message.
				if (iDataObject.GetDataPresent(format.Name))
				{
					return iDataObject.GetData(format.Name);
				}
				else
				{
					throw new InvalidOperationException(string.Format(culture, resources.GetString("UnsupportedToolboxFormat", culture), format.Name));
				}
			}
			else
			{
				// An id that resolves to no item also throws, with the id placed into the
				// localized message.
				throw new InvalidOperationException(string.Format(culture, resources.GetString("UnresolvedToolboxItem", culture), itemId));
			}
		}
		#endregion
	}

	/// <summary>
	/// Helper class for adding tools to the Datastructures toolbox tab when Visual Studio creates it.
	/// If the toolbox ever gets cleared, these will need to be added again.
	/// See DatastructuresToolboxHelperBase for more information.
	/// </summary>
	public class DatastructuresToolboxHelper : DatastructuresToolboxHelperBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serviceProvider">Service provider</param>
		public DatastructuresToolboxHelper(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
	}
}
