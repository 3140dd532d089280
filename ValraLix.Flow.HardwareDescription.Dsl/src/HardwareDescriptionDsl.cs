using ClassDiagram = global::System.CodeDom.CodeNamespace;
 
namespace ValraLix.Flow.HardwareDescription
{
	#region CommentConnector
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.CommentConnector.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("991ea746-2cf3-4ec0-9e53-3d7049c8ed04")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.CommentConnector.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class CommentConnector : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		#region Constructor, domain class Id
 
		/// <summary>
		/// CommentConnector domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x991ea746, 0x2cf3, 0x4ec0, 0x9e, 0x53, 0x3d, 0x70, 0x49, 0xc8, 0xed, 0x04);
 
		/// <summary>
		/// CommentConnector domain class constructor.
		/// </summary>
		public CommentConnector(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
 
		/// <summary>
		/// CommentConnector domain class constructor.
		/// </summary>
		public CommentConnector(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
 
		#endregion
		#region Style Set
 
		/// <summary>
		/// One style set is shared by all instances of this class and created on first use; changes
		/// made to it affect every CommentConnector.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
 
		/// <summary>
		/// CommentConnector ClassStyleSet.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
 
		#endregion
		#region Shape Fields
 
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
 
		/// <summary>
		/// CommentConnector Shape Fields
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
 
		#endregion
		#region Decorators By Name
 
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
 
		private static global::System.EventHandler decoratorsInitialized;
 
		/// <summary>
		/// Access to decorators initalized event
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				// The add and remove accessors retry with Interlocked.CompareExchange until no
				// other thread has swapped the delegate in between, so concurrent subscriptions
				// are never lost without taking a lock.
				global::System.EventHandler handler = decoratorsInitialized;
				global::System.EventHandler orig;
				do
				{
					orig = handler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Combine(orig, value);
					handler = global::System.Threading.Interlocked.CompareExchange(ref decoratorsInitialized, newHandler, orig);
				} while ((object)handler != (object)orig);
			}
			remove
			{
				global::System.EventHandler handler = decoratorsInitialized;
				global::System.EventHandler orig;
				do
				{
					orig = handler;
					global::System.EventHandler newHandler = (global::System.EventHandler)global::System.Delegate.Remove(orig, value);
					handler = global::System.Threading.Interlocked.CompareExchange(ref decoratorsInitialized, newHandler, orig);
				} while ((object)handler != (object)orig);
			}
		}
 
		/// <summary>
		/// CommentConnector Decorators
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					// The decorator list is built once and shared by every CommentConnector;
					// subscribers are notified only on this first build, so handlers added
					// afterwards never see the event.
					decorators = base.CreateDecorators();
 
					if (decoratorsInitialized != null)
					{
						decoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// Find a decorator using its name.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindCommentConnectorDecorator(string decoratorName)
		{
			// Returns null until some instance has read Decorators, because the static list is
			// only created lazily there.
			if (decorators == null) return null;
			return FindDecorator(decorators, decoratorName);
		}
 
		#endregion
		#region InitializeResources method
 
		/// <summary>
		/// CommentConnector InitializeResources method.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings decoratorPenSettings;
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings connectionLinePenSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			connectionLinePenSettings.Color = global::System.Drawing.Color.FromArgb(255, 255, 224, 192);
			// The decorator pen is the same object as the line pen, so the width set below also
			// applies to the decorator pen once the style set uses it.
			decoratorPenSettings = connectionLinePenSettings;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ConnectionLineDecorator, decoratorPenSettings);
			// The width is set after the decorator override, so it belongs to the connection line
			// pen; at 0.025 the line is drawn thinner than a typical default.
			connectionLinePenSettings.Width = 0.025f;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ConnectionLine, connectionLinePenSettings);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings decoratorBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			decoratorBrushSettings.Color = global::System.Drawing.Color.FromArgb(255, 255, 224, 192);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ConnectionLineDecorator, decoratorBrushSettings);
		}
 
		#endregion
		#region Default Routing Style
 
		/// <summary>
		/// Determines the default routing style
		/// </summary>
		[global::System.CLSCompliant(false)]
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.GraphObject.VGRoutingStyle DefaultRoutingStyle
		{
			get
			{
				// Comment links are drawn as straight lines rather than rectilinear routes.
				return global::Microsoft.VisualStudio.Modeling.Diagrams.GraphObject.VGRoutingStyle.VGRS_Straight;
			}
		}
 
		#endregion
	}
	#endregion
}
 
namespace ValraLix.Dsl.UserRestrictions
{
	/// <summary>
	/// An attribute for a domain class that adds a context menu item to each toolboxitem of the domainclass. Using this context menu item it is
	/// possible to decide whether a toolboxitem is enabled or not by restricting its use to certain user groups (see: RestrictedProperty Attribute). It is possible that
	/// a toolboxitem that is initially not enabled by the user groups can be enabled by the people that have the required user groups, so that the user can restrict for who
	/// a toolbox item will be available.
	/// 
	/// To use this feature the domain language has to have a property of the type RestrictionList on some domainclass. To enable the feature to toggle a toolboxitem just add
	/// this attribute to the domainclass with the toolboxitems. This will add a context menu to each toolbox item that is used to toggle the item. For the restriction to work properly
	/// the restrictionlist with the defined groups has to exist on some instance of the domain type.
	/// </summary>
	[global::System.AttributeUsage(global::System.AttributeTargets.Class, AllowMultiple=true)]
	public class RestrictToolboxItemUsingAttribute : global::System.Attribute
	{
		/// <summary>
		/// Holds 0 for unrestricted, 1 for restricted or 2 for modified restriction; no range check
		/// is made, so any other integer is stored as given.
		/// </summary>
		private int restrictionMode;
		private string itemId;
		private string tabNameId;
 
		/// <summary>
		/// Gets or sets Restriction Mode 0 == unrestricted, 1 == restricted, 2 == modifiedrestriction
		/// </summary>
		public int RestrictionMode { get { return this.restrictionMode; } set { this.restrictionMode = value; } }
		/// <summary>
		/// Gets or sets the ToolboxItem Id used in the generated ToolboxItemSeriealizer File.
		/// </summary>
		public string ItemId { get { return this.itemId; } set { this.itemId = value; } }
		/// <summary>
		/// Gets or sets the TabNameId for a toolbox tab where this item should belong. (Defined in the DslDefintion)
		/// </summary>
		public string TabNameId { get { return this.tabNameId; } set { this.tabNameId = value; } }
 
		/// <summary>
		/// The filter type  0 == unrestricted, 1 == restricted, 2 == modifiedrestriction
		/// </summary>
		public RestrictToolboxItemUsingAttribute(int restrictionMode, string itemId, string tabNameId)
		{
			this.ItemId = itemId;
			this.RestrictionMode = restrictionMode;
			this.TabNameId = tabNameId;
		}
	}
}
