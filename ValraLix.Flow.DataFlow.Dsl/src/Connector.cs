using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Connector shape base class
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
    [Microsoft.VisualStudio.Modeling.DomainObjectId("7ab8fb9b-830c-4436-acda-c6d307868d61")] [global::System.CLSCompliant(true) , Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"ValraLix.Flow.DataFlow.Connector.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx") , Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"ValraLix.Flow.DataFlow.Connector.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")] public abstract class ConnectorBase : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		#region Constructor
             
		/// <summary>
		/// ConnectorBase Constructor
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        protected ConnectorBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, propertyAssignments)
		{
		}
         
        #endregion
		#region DomainClassId
		/// <summary>
		/// Connector domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x7ab8fb9b, 0x830c, 0x4436, 0xac, 0xda, 0xc6, 0xd3, 0x07, 0x86, 0x8d, 0x61);
		#endregion
		#region TargetAnnotationVisible domain property code

		/// <summary>
		/// TargetAnnotationVisible domain property Id.
		/// </summary>
		public static readonly global::System.Guid TargetAnnotationVisibleDomainPropertyId = new global::System.Guid(0x5880df76, 0xd9f3, 0x486c, 0x9a, 0x99, 0x3f, 0x97, 0xcb, 0xe3, 0xca, 0xc5);

		/// <summary>
		/// Gets the calculated value of domain property TargetAnnotationVisible.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"ValraLix.Flow.DataFlow.Connector/TargetAnnotationVisible.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"ValraLix.Flow.DataFlow.Connector/TargetAnnotationVisible.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.ReadOnly(true)]
		[Microsoft.VisualStudio.Modeling.DomainProperty(Kind = Microsoft.VisualStudio.Modeling.DomainPropertyKind.Calculated)]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("5880df76-d9f3-486c-9a99-3f97cbe3cac5")]
		public bool TargetAnnotationVisible
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return TargetAnnotationVisiblePropertyHandler.Instance.GetValue(this);
			}
		}
		#endregion
		#region Visual style etc

#pragma warning disable 414
        /// <summary>
        /// Shared by all Connector shapes; built on first access and kept for the lifetime of the
        /// type.
        /// </summary>
        private static StyleSet classStyleSet;

        /// <summary>
        /// Returns the StyleSet defined for this shape
        /// </summary>
        protected override StyleSet ClassStyleSet
        {
            get
            {
                if (classStyleSet == null)
                {
                    classStyleSet = CreateClassStyleSet();
                }

                return classStyleSet;
            }
        }

        /// <summary>
        /// Created lazily on first access and then reused for every instance.
        /// </summary>
        private static IList<ShapeField> shapeFields;

        /// <summary>
        /// Returns the list of shape fields defined for this shape
        /// </summary>
        public override IList<ShapeField> ShapeFields
        {
            get
            {
                if (shapeFields == null)
                {
                    shapeFields = CreateShapeFields();
                }

                return shapeFields;
            }
        }

        private static IList<Decorator> decorators;
        private static EventHandler decoratorsInitialized;

        /// <summary>
        /// Raised when the decorators collection is initialized.
        /// </summary>
        public static event EventHandler DecoratorsInitialized
        {
            add
            {
                // Lock-free subscribe. The combined delegate is stored only if no other thread
                // changed the field in the meantime; otherwise the loop retries with the fresh
                // value.
                EventHandler initializedEventHandler = decoratorsInitialized;
                EventHandler comparand;

                do
                {
                    comparand = initializedEventHandler;
                    EventHandler newEventHandler = (EventHandler)Delegate.Combine(comparand,
                        value);

                    initializedEventHandler =
                        System.Threading.Interlocked.CompareExchange(ref decoratorsInitialized,
                        newEventHandler, comparand);
                }
                while (initializedEventHandler != comparand);
            }
            remove
            {
                // Lock-free unsubscribe, retried the same way as add until the compare-exchange
                // succeeds.
                EventHandler initializedEventHandler = decoratorsInitialized;
                EventHandler comparand;

                do
                {
                    comparand = initializedEventHandler;
                    EventHandler newEventHandler = (EventHandler)Delegate.Remove(comparand,
                        value);

                    initializedEventHandler =
                        System.Threading.Interlocked.CompareExchange(ref decoratorsInitialized,
                        newEventHandler, comparand);
                }
                while (initializedEventHandler != comparand);
            }
        }

        /// <summary>
        /// Returns the list of Decorators defined for this shape
        /// </summary>
        public override IList<Decorator> Decorators
        {
            get
            {
                // Decorators are created once per type and shared by all connectors.
                // DecoratorsInitialized fires only on that first creation, so handlers added later
                // never see it.
                if (decorators == null)
                {
                    decorators = CreateDecorators();
                    if (decoratorsInitialized != null)
                    {
                        decoratorsInitialized(this, EventArgs.Empty);
                    }
                }

                return decorators;
            }
        }

        /// <summary>
        /// Returns the Decorator of the Connector with the specified name.
        /// </summary>
        public static Decorator FindConnectorDecorator(string decoratorName)
        {
            // Returns null until some connector has read Decorators, because the static list is
            // built lazily there.
            if (decorators == null)
            {
                return null;
            }

            return ShapeElement.FindDecorator(decorators, decoratorName);
        }
        #region Mapping for decorator TargetAnnotation
		/// <summary>
		/// Shape Field TargetAnnotationTextField: 'TargetAnnotationDecorator'.
		/// </summary>
		public bool GetTargetAnnotationVisibleValue()
		{
			// The annotation is visible only on links whose target is a Formula; any other model
			// element, or none, yields false.
			FlowElementReferencesTargetFlowElements testElement = this.ModelElement as FlowElementReferencesTargetFlowElements;
			if (testElement != null)
				return (testElement.TargetFlowElement is Formula);
			else
				return false;
		}

		/// <summary>
		/// BehaviorBinding using TargetAnnotationVisiblePropertyHandler for DomainProperty TargetAnnotationVisible.
		/// </summary>
		internal sealed class TargetAnnotationVisiblePropertyHandler : CalculatedPropertyValueHandler<ConnectorBase, bool>
		{
			private TargetAnnotationVisiblePropertyHandler()
			{
			}
 
			/// <summary>
			/// TargetAnnotationVisiblePropertyHandler singleton.
			/// </summary>
			public static readonly TargetAnnotationVisiblePropertyHandler Instance = new TargetAnnotationVisiblePropertyHandler();

			/// <summary>
			/// Property Handler: TargetAnnotationVisiblePropertyHandler
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return ConnectorBase.TargetAnnotationVisibleDomainPropertyId;
				}
			}
 
			/// <summary>
			/// Property Handler: TargetAnnotationVisiblePropertyHandler
			/// </summary>
			public sealed override bool GetValue(ConnectorBase element)
			{
				// Calculated property: the value is recomputed on every read from the link's
				// target and is never stored.
				if (element == null) throw new System.ArgumentNullException("element");

				bool result = element.GetTargetAnnotationVisibleValue();
				return result;
			}
		}
		#endregion // Decorator mapping

        #region Overriden methods

        /// <summary>
        /// Initialize shape when placed on the diagram surface by user
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();
            // Decorators needing a host are bound to each new shape here, after base
            // initialization.
            foreach (Decorator decorator in this.Decorators)
            {
                if (decorator.RequiresHost)
                {
                    decorator.ConfigureHostShape(this);
                }
            }
        }

        /// <summary>
        /// Overriden to set custom default values.
        /// </summary>
        protected override void InitializeInstanceResources()
        {
            base.InitializeInstanceResources();
            // Only the target end gets a filled arrow of size 0.1 by 0.1; the source end has no
            // decorator. The last argument is passed to SetDecorators as false.
            base.SetDecorators(
                    null,
                    new SizeD(0.1, 0.1),
                    LinkDecorator.DecoratorFilledArrow,
                    new SizeD(0.1, 0.1),
                    false);
            
        }

        /// <summary>
        /// Initializes all ShapeFields for this ShapeElement.
        /// </summary>
        /// <param name="shapeFields">The list of ShapeFields associated
        /// with this ShapeElement. This method appends to the end of the list.</param>
        protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
        {
            base.InitializeShapeFields(shapeFields);
        }

        /// <summary>
        /// Initializes all associated decorators for this ShapeElement.
        /// </summary>
        /// <param name="shapeFields">The list of ShapeFields associated
        /// with this ShapeElement.</param>
        /// <param name="decorators">The list of Decorators associated
        /// with this ShapeElement.</param>
        protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
        {
            base.InitializeDecorators(shapeFields, decorators);

            // Text field for TargetAnnotation
			TextField targetAnnotationDecoratorTextField = new TextField("TargetAnnotationDecorator");
			// The default text comes from the resource file. The letter label set on the link is
			// shown through the TargetAnnotation mapping.
			targetAnnotationDecoratorTextField.DefaultText = DataFlowDomainModel.SingletonResourceManager.GetString("ConnectorTargetAnnotationDecoratorDefaultText");
			targetAnnotationDecoratorTextField.DefaultFocusable = true;
			targetAnnotationDecoratorTextField.DefaultAutoSize = true;
			targetAnnotationDecoratorTextField.AnchoringBehavior.MinimumHeightInLines = 1;
			targetAnnotationDecoratorTextField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			// Marked invisible to accessibility clients.
			targetAnnotationDecoratorTextField.DefaultAccessibleState = System.Windows.Forms.AccessibleStates.Invisible;
			Decorator connectorTargetAnnotationDecorator = new ConnectorDecorator(
					targetAnnotationDecoratorTextField,
					ConnectorDecoratorPosition.CenterTop, 
					PointD.Empty ) ;
			decorators.Add(connectorTargetAnnotationDecorator);
		}
		#endregion // Overriden methods
             
    }
    #endregion // Visual style etc
	#region class Connector
	/// <summary>
	/// Connector shape
	/// </summary>
	[System.CLSCompliant(true)]
	public class Connector : ConnectorBase
	{
		#region Constructor
              
		/// <summary>
		/// Connector Constructor
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Connector(Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
              
		/// <summary>
		/// Connector Constructor
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Connector(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, propertyAssignments)
		{
		}
		#endregion // Constructor
        /// <summary>
        /// Same as base except enables default tooltip.
        /// </summary>
        public override bool HasToolTip
        {
            // Always true, so GetToolTipText below is used for every connector.
            get { return true; }
        }

        /// <summary>
        /// Custom tooltip.
        /// </summary>
        public override string GetToolTipText(DiagramItem item)
        {
            string from = null;
            string to = null;

            from = FromShape.ToString();
            to = ToShape.ToString();

            // Later assignments override earlier ones. Precedence runs ToString, then Formula,
            // then Operation, then DefinitionBase, then InputEvent (source end only).
            from = this.FromShape.ModelElement is Formula ? "Formula" : from;
            to = this.ToShape.ModelElement is Formula ? "Formula" : to;

            from = this.FromShape.ModelElement is Operation ? string.Format("'{0}' operator", (this.FromShape.ModelElement as Operation).GetTextValue()) : from;
            to = this.ToShape.ModelElement is Operation ? string.Format("'{0}' operator", (this.ToShape.ModelElement as Operation).GetTextValue()) : to;

            from = this.FromShape.ModelElement is DefinitionBase ? string.Format("'{0}'", (this.FromShape.ModelElement as DefinitionBase).Name) : from;
            to = this.ToShape.ModelElement is DefinitionBase ? string.Format("'{0}'", (this.ToShape.ModelElement as DefinitionBase).Name) : to;

            // An InputEvent source is described as an event, using the DefinitionBase name.
            from = this.FromShape.ModelElement is InputEvent ? string.Format("event '{0}'", (this.FromShape.ModelElement as DefinitionBase).Name) : from;

            // Falls back to a generic caption when either end has no text, for example an unnamed
            // definition.
            if (string.IsNullOrEmpty(from) || string.IsNullOrEmpty(to))
                return "Connector";
            else
            {
                string text;
                // Links into the MasterTrigger are worded as activating the flow rather than
                // passing data.
                if (this.ToShape.ModelElement is MasterTrigger)
                    text = string.Format("Output from the {0} activates the data flow", from);
                else
                    text = string.Format("Passes data from the {0} to the {1}", from, to);
                return text;
            }
        }
        #region Rendering
        protected override int ModifyLuminosity(int currentLuminosity, DiagramClientView view)
        {
            DiagramItem thisshape = new DiagramItem(this);
            // Highlighted connectors are drawn at a fixed luminosity of 130 instead of the current
            // value.
            if (view.HighlightedShapes.Contains(thisshape))
            {
                // emphasised rendering
                return 130;
            }
            else
            {
                return currentLuminosity;
            }
        }

        public override void OnInitialize()
        {
            // Both ends are fixed to a cell before base initialization, so the routing anchors are
            // set before decorators are configured.
            this.FixedFrom = Microsoft.VisualStudio.Modeling.Diagrams.GraphObject.VGFixedCode.Cell;
            this.FixedTo = Microsoft.VisualStudio.Modeling.Diagrams.GraphObject.VGFixedCode.Cell;
            base.OnInitialize();
        }
        /// <summary>
        /// Overridden manually-routed property - always false.
        /// </summary>
        public override bool CanManuallyRoute
        {
            // Users can never reroute connectors by hand.
            get { return false; }
        }
        #endregion
	}
	#endregion // Connector
}
