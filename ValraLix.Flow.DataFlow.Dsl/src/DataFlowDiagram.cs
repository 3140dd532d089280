/*
 * DataFlowDiagram is the diagram surface of the data-flow designer. It maps each model element to
 * a shape or connector, binds shape decorators to domain properties, attaches each connector to
 * the node shapes at both ends of its link on this same diagram, and offers TriggerFlow and
 * ProgramFlow as swimlane subjects. For the toolbox it remembers a sticky tool id, and each time
 * the mouse enters the view it picks one of five create or connect actions by filter string; these
 * actions are built lazily and reused until disposal. The compartment item hookup forwards store
 * add, delete, property, role-player and order events to rule classes once subscribed, and Dispose
 * releases the cached actions and unsubscribes. The style set and shape fields are cached in
 * static fields, so all diagram instances share them.
 */
namespace ValraLix.Flow.DataFlow
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;
    using Microsoft.VisualStudio.Modeling.Diagrams;

    #region DataFlowDiagram

    /// <summary>
    /// The DomainObjectId GUID has the same value as DomainClassId below; the Store constructor
    /// uses DomainClassId to find the default partition for this class, so the two must stay in
    /// step.
    /// </summary>
    [global::System.CLSCompliant(true)]
    [DomainObjectId("8a8069e8-38cf-4faf-92be-315723493bc4")]
    [DisplayNameResource(@"ValraLix.Flow.DataFlow.DataFlowDiagram.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
    [DescriptionResource(@"ValraLix.Flow.DataFlow.DataFlowDiagram.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), @"ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
    [DomainModelOwner(typeof(DataFlowDomainModel))]
    public class DataFlowDiagram : Diagram
    {
        #region Customize appearance section

        /// <summary>
        /// DataFlowDiagram domain class id.
        /// </summary>
        public new static readonly Guid DomainClassId = new Guid(0x8a8069e8, 0x38cf, 0x4faf, 0x92, 0xbe, 0x31, 0x57, 0x23, 0x49, 0x3b, 0xc4);

        /// <summary>
        /// Id of the toolbox item last reported through OnToolboxItemSelected. OnViewMouseEnter
        /// treats the current tool as sticky only while the toolbox selection still has this id,
        /// and the id is cleared on any selection change or mismatch.
        /// </summary>
        private string stickyToolboxItemId = null;

        /// <summary>
        /// Initializes a new instance of <see cref="DataFlowDiagram"/>.
        /// </summary>
        /// <param name="store">DomainModel defining the DomainClass.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        public DataFlowDiagram(Store store, params PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DataFlowDiagram"/>.
        /// </summary>
        /// <param name="partition">Partition where DataFlowDiagram is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        public DataFlowDiagram(Partition partition, params PropertyAssignment[] propertyAssignments)
            :
                base(partition, propertyAssignments)
        {
        }

        /// <summary>
        /// Limits the toolbox items shown on this diagram.
        /// You can customize this list by adding new ToolboxItemFilterAttributes.
        /// </summary>
        public override ICollection TargetToolboxItemFilterAttributes
        {
            // Returns the shared static array, so every instance reports the same single filter.
            get { return DataFlowDiagram.toolboxFilters; }
        }
        /// <summary>
        /// A Require filter: only toolbox items carrying the DataFlow.1.0 filter string are offered
        /// on this diagram.
        /// </summary>
        private static ToolboxItemFilterAttribute[] toolboxFilters =
        {
            new ToolboxItemFilterAttribute("DataFlow.1.0",ToolboxItemFilterType.Require)
        };

        /// <summary>
        /// Creates and returns a new StyleSet for the diagram.
        /// </summary>
        protected override StyleSet ClassStyleSet
        {
            get
            {
                // Lazy static cache: the first access from any instance builds the style set, and
                // later accesses and other instances reuse that same object.
                if (_classStyleSet == null)
                {
                    _classStyleSet = this.CreateClassStyleSet();
                }
                return _classStyleSet;
            }
        }

        /// <summary>
        /// Static, so the style set returned by CreateClassStyleSet is shared by every
        /// DataFlowDiagram instance for the life of the process.
        /// </summary>
        private static StyleSet _classStyleSet = null;

        #region ShapeFields
        public override IList<ShapeField> ShapeFields
        {
            get
            {
                if (_shapeFields == null)
                {
                    // Built once through the base factory on first access, then shared by every
                    // instance through the static field below.
                    _shapeFields = base.CreateShapeFields();
                }
                return _shapeFields;
            }
        }
        private static IList<ShapeField> _shapeFields = null;
        #endregion

        /// <summary>
        /// This property indicates whether the diagram supports swimlanes.
        /// </summary>
        public override bool HasSwimlanes
        {
            // Always true, so the diagram reports that it can host swimlanes such as the
            // TriggerSwimLane and ProgramSwimLane shapes built in CreateChildShape.
            get { return true; }
        }
        #region Swimlane methods

        /// <summary>
        /// Initializes swimlanes for the diagram.
        /// </summary>
        internal virtual void InitializeSwimlanes()
        {
        }

        /// <summary>
        /// Sealed, so subclasses cannot change the set. The iterator runs afresh on each
        /// enumeration and looks both classes up in this diagram's Store, yielding TriggerFlow
        /// first and ProgramFlow second.
        /// </summary>
        public sealed override IEnumerable<DomainClassInfo> CreatableSwimLaneSubjects
        {
            get
            {
                yield return this.Store.DomainDataDirectory.GetDomainClass(typeof(TriggerFlow));
                yield return this.Store.DomainDataDirectory.GetDomainClass(typeof(ProgramFlow));
            }
        }

        #endregion

        #region CompartmentItem event handlers hookup
        /// <summary>
        /// True while the five store handlers below are registered; it guards against double
        /// registration and against removal when nothing was added.
        /// </summary>
        private bool subscribedCompartmentItemsEvents;

        /// <summary>
        /// Does nothing when already subscribed or when the diagram has no Store, so repeated calls
        /// register each handler only once. The flag is set before the handlers are added.
        /// </summary>
        public void SubscribeCompartmentItemsEvents()
        {
            if (!subscribedCompartmentItemsEvents &&
                Store != null)
            {
                subscribedCompartmentItemsEvents = true;
                Store.EventManagerDirectory.ElementAdded.Add(new EventHandler<ElementAddedEventArgs>(this.CompartmentItemAdded));
                Store.EventManagerDirectory.ElementDeleted.Add(new EventHandler<ElementDeletedEventArgs>(this.CompartmentItemDeleted));
                Store.EventManagerDirectory.ElementPropertyChanged.Add(new EventHandler<ElementPropertyChangedEventArgs>(this.CompartmentItemPropertyChanged));
                Store.EventManagerDirectory.RolePlayerChanged.Add(new EventHandler<RolePlayerChangedEventArgs>(this.CompartmentItemRolePlayerChanged));
                Store.EventManagerDirectory.RolePlayerOrderChanged.Add(new EventHandler<RolePlayerOrderChangedEventArgs>(this.CompartmentItemRolePlayerOrderChanged));
            }
        }

        /// <summary>
        /// Removal works with freshly built delegates because delegates compare equal when they
        /// share the same target and method. The flag is cleared only after all five are removed,
        /// and could only have been set while Store was non-null.
        /// </summary>
        public void UnsubscribeCompartmentItemsEvents()
        {
            if (subscribedCompartmentItemsEvents)
            {
                Store.EventManagerDirectory.ElementAdded.Remove(new EventHandler<ElementAddedEventArgs>(this.CompartmentItemAdded));
                Store.EventManagerDirectory.ElementDeleted.Remove(new EventHandler<ElementDeletedEventArgs>(this.CompartmentItemDeleted));
                Store.EventManagerDirectory.ElementPropertyChanged.Remove(new EventHandler<ElementPropertyChangedEventArgs>(this.CompartmentItemPropertyChanged));
                Store.EventManagerDirectory.RolePlayerChanged.Remove(new EventHandler<RolePlayerChangedEventArgs>(this.CompartmentItemRolePlayerChanged));
                Store.EventManagerDirectory.RolePlayerOrderChanged.Remove(new EventHandler<RolePlayerOrderChangedEventArgs>(this.CompartmentItemRolePlayerOrderChanged));
                subscribedCompartmentItemsEvents = false;
            }
        }

        /// <summary>
        /// Each handler passes the store event unchanged to the static entry point of the matching
        /// rule class, with true as the second argument.
        /// </summary>
        private void CompartmentItemAdded(object sender, ElementAddedEventArgs e)
        {
            ValraLix.Flow.DataFlow.CompartmentItemAddRule.ElementAdded(e, true);
        }

        private void CompartmentItemDeleted(object sender, ElementDeletedEventArgs e)
        {
            ValraLix.Flow.DataFlow.CompartmentItemDeleteRule.ElementDeleted(e, true);
        }

        private void CompartmentItemPropertyChanged(object sender, ElementPropertyChangedEventArgs e)
        {
            ValraLix.Flow.DataFlow.CompartmentItemChangeRule.ElementPropertyChanged(e, true);
        }

        private void CompartmentItemRolePlayerChanged(object sender, RolePlayerChangedEventArgs e)
        {
            ValraLix.Flow.DataFlow.CompartmentItemRolePlayerChangeRule.RolePlayerChanged(e, true);
        }

        private void CompartmentItemRolePlayerOrderChanged(object sender, RolePlayerOrderChangedEventArgs e)
        {
            ValraLix.Flow.DataFlow.CompartmentItemRolePlayerPositionChangeRule.RolePlayerPositionChanged(e, true);
        }
        #endregion

        /// <summary>
        /// Returns true if a shape should be created for the element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected override bool ShouldAddShapeForElement(ModelElement element)
        {
            // Always true: every element offered to the diagram gets a shape. CreateChildShape
            // then decides which kind, falling back to the base class for unmapped types.
            return true;
        }

        #region Connector support code
        /// <summary>
        /// Connects a binary link shape to the shapes at either end of its model link;
        /// other children are configured by the base class.
        /// </summary>
        /// <param name="child"></param>
        /// <param name="createdDuringViewFixup"></param>
        protected override void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
        {
            // Only binary link shapes need explicit wiring here; node shapes and any other
            // children take the base configuration path.
            BinaryLinkShape connector = child as BinaryLinkShape;
            if (connector == null)
            {
                base.OnChildConfiguring(child, createdDuringViewFixup);
            }
            else
            {
                NodeShape sourceShape;
                NodeShape targetShape;
                // The ends are resolved from the connector's model link, not from shape positions
                // or existing geometry.
                GetSourceAndTargetForConnector(connector, out sourceShape, out targetShape);
                // The assert fires only in debug builds; in other builds Connect is still called
                // with whatever the lookup returned.
                System.Diagnostics.Debug.Assert(sourceShape != null && targetShape != null, "Unable to find source and target shapes for connector.");
                connector.Connect(sourceShape, targetShape);
            }
        }

        /// <summary>
        /// Find the NodeShape on either end of the given connector. We use the
        /// model element as the starting point rather than the shapes.
        /// </summary>
        /// <param name="connector"></param>
        /// <param name="sourceShape"></param>
        /// <param name="targetShape"></param>
        internal void GetSourceAndTargetForConnector(BinaryLinkShape connector, out NodeShape sourceShape, out NodeShape targetShape)
        {
            // Both outs start null, so the condition below is always true and both ends come from
            // GetEndShapesForConnector: index 0 becomes the source and index 1 the target.
            sourceShape = null;
            targetShape = null;
            if (sourceShape == null || targetShape == null)
            {
                NodeShape[] endShapes = this.GetEndShapesForConnector(connector);
                if (sourceShape == null) sourceShape = endShapes[0];
                if (targetShape == null) targetShape = endShapes[1];
            }
        }

        // Get the end shapes on this diagram for the given connector; an end
        // without a shape on this diagram is null.
        private NodeShape[] GetEndShapesForConnector(BinaryLinkShape connector)
        {
            // A connector whose model element is not an ElementLink yields two nulls.
            ElementLink link = connector.ModelElement as ElementLink;
            NodeShape sourceShape = null;
            NodeShape targetShape = null;
            if (link != null)
            {
                ReadOnlyCollection<ModelElement> endElements = link.LinkedElements;
                // Only links with exactly two linked elements are resolved; element 0 is treated
                // as the source end and element 1 as the target end.
                if (endElements.Count == 2)
                {
                    // An element may be shown on several diagrams. Comparing each shape's Diagram
                    // with this one keeps only shapes here, and the first matching NodeShape wins
                    // if there are several.
                    Diagram thisDiagram = this.Diagram;
                    foreach (PresentationElement p in PresentationViewsSubject.GetPresentation(endElements[0]))
                    {
                        NodeShape shape = p as NodeShape;
                        if (shape != null && shape.Diagram == thisDiagram)
                        {
                            sourceShape = shape;
                            break;
                        }
                    }
                    foreach (PresentationElement p in PresentationViewsSubject.GetPresentation(endElements[1]))
                    {
                        NodeShape shape = p as NodeShape;
                        if (shape != null && shape.Diagram == thisDiagram)
                        {
                            targetShape = shape;
                            break;
                        }
                    }
                }
            }

            // Always a two-element array, so callers can index 0 and 1 without a length check; an
            // end with no shape on this diagram stays null.
            return new NodeShape[] { sourceShape, targetShape };
        }
        #endregion

        #region Shape Map

        /// <see cref="Microsoft.VisualStudio.Modeling.Diagrams.Diagram.CreateChildShape" />
        protected override ShapeElement CreateChildShape(ModelElement element)
        {
            // The type tests run top to bottom and the first match wins, so a subclass must be
            // tested before any base class it derives from. FieldedDefinitionBase sits after the
            // specific types; moving it earlier would give BaseCompartmentShape to any of those
            // types that derive from it.
            if (element is Input)
            {
                // Node shapes are created in the diagram's own partition and sized to their
                // DefaultSize before being returned; the two connectors further down are returned
                // without sizing.
                InputShape shape = new InputShape(this.Partition);
                if (shape != null) { shape.Size = shape.DefaultSize; }
                return shape;
            }
            if (element is OutputEvent)
            {
                OutputEventShape shape = new OutputEventShape(this.Partition);
                if (shape != null) { shape.Size = shape.DefaultSize; }
                return shape;
            }
            if (element is FunctionReturn)
            {
                FunctionReturnShape shape = new FunctionReturnShape(this.Partition);
                if (shape != null) { shape.Size = shape.DefaultSize; }
                return shape;
            }
            if (element is InputEvent)
            {
                InputEventShape shape = new InputEventShape(this.Partition);
                if (shape != null) { shape.Size = shape.DefaultSize; }
                return shape;
            }
            if (element is FunctionCall)
            {
                FunctionCallShape shape = new FunctionCallShape(this.Partition);
                if (shape != null) { shape.Size = shape.DefaultSize; }
                return shape;
            }
            if (element is Output)
            {
                OutputShape shape = new OutputShape(this.Partition);
                if (shape != null) { shape.Size = shape.DefaultSize; }
                return shape;
            }
            if (element is Record)
            {
                RecordShape shape = new RecordShape(this.Partition);
                if (shape != null) { shape.Size = shape.DefaultSize; }
                return shape;
            }
            if (element is Formula)
            {
                FormulaShape shape = new FormulaShape(this.Partition);
                if (shape != null) shape.Size = shape.DefaultSize;
                return shape;
            }
            // Catch-all for fielded definitions not matched by the specific tests above: they get
            // the generic compartment shape.
            if (element is FieldedDefinitionBase)
            {
                BaseCompartmentShape shape = new BaseCompartmentShape(this.Partition);
                if (shape != null) { shape.Size = shape.DefaultSize; }
                return shape;
            }
            if (element is Variable)
            {
                VariableShape shape = new VariableShape(this.Partition);
                if (shape != null) shape.Size = shape.DefaultSize;
                return shape;
            }
            if (element is Operation)
            {
                OperatorShape shape = new OperatorShape(this.Partition);
                if (shape != null) shape.Size = shape.DefaultSize;
                return shape;
            }
            if (element is CodeBlock)
            {
                CodeBlockShape shape = new CodeBlockShape(this.Partition);
                if (shape != null) { shape.Size = shape.DefaultSize; }
                return shape;
            }
            // The two swimlane subjects, TriggerFlow and ProgramFlow, map to their swimlane shapes
            // here.
            if (element is TriggerFlow)
            {
                TriggerSwimLane shape = new TriggerSwimLane(this.Partition);
                if (shape != null) { shape.Size = shape.DefaultSize; }
                return shape;
            }
            if (element is MasterTrigger)
            {
                MasterTriggerShape shape = new MasterTriggerShape(this.Partition);
                if (shape != null) shape.Size = shape.DefaultSize;
                return shape;
            }
            if (element is ProgramFlow)
            {
                ProgramSwimLane shape = new ProgramSwimLane(this.Partition);
                if (shape != null) { shape.Size = shape.DefaultSize; }
                return shape;
            }
            if (element is Comment)
            {
                CommentShape shape = new CommentShape(this.Partition);
                if (shape != null) shape.Size = shape.DefaultSize;
                return shape;
            }
            // Link elements map to connectors: the flow link gets Connector and the comment link
            // gets CommentConnector.
            if (element is FlowElementReferencesTargetFlowElements)
            {
                Connector connector = new Connector(this.Partition);
                return connector;
            }
            if (element is CommentReferencesFlowElements)
            {
                CommentConnector connector = new CommentConnector(this.Partition);
                return connector;
            }
            // Elements of any other type fall back to the base implementation.
            return base.CreateChildShape(element);
        }
        /// <summary>
        /// InitializeShapeFields override for BaseCompartmentShape
        /// </summary>
        /// <param name="shapeFields">List of Shape Fields</param>
        protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
        {
            // Base fields are set up first. The handlers added afterwards bind decorators to
            // domain properties when each shape class raises DecoratorsInitialized.
            base.InitializeShapeFields(shapeFields);

            // These are static events, so each handler applies to every shape of that class, and
            // every call of this method adds a further subscription with +=.
            BaseCompartmentShape.DecoratorsInitialized += DataFlowDiagram.BaseCompartmentShapeDecoratorMap.OnDecoratorsInitialized;
            // Some shape classes are hooked through their ...Base type's event and others through
            // the concrete class; each handler name matches the shape it maps.
            FunctionReturnShapeBase.DecoratorsInitialized += DataFlowDiagram.FunctionReturnShapeDecoratorMap.OnDecoratorsInitialized;
            FunctionCallShapeBase.DecoratorsInitialized += DataFlowDiagram.FunctionCallShapeDecoratorMap.OnDecoratorsInitialized;
            RecordShape.DecoratorsInitialized += DataFlowDiagram.RecordShapeDecoratorMap.OnDecoratorsInitialized;
            OutputEventShape.DecoratorsInitialized += DataFlowDiagram.OutputEventShapeDecoratorMap.OnDecoratorsInitialized;
            InputEventShape.DecoratorsInitialized += DataFlowDiagram.InputEventShapeDecoratorMap.OnDecoratorsInitialized;
            InputShape.DecoratorsInitialized += DataFlowDiagram.InputShapeDecoratorMap.OnDecoratorsInitialized;
            OutputShapeBase.DecoratorsInitialized += DataFlowDiagram.OutputShapeDecoratorMap.OnDecoratorsInitialized;
            VariableShape.DecoratorsInitialized += DataFlowDiagram.VariableShapeDecoratorMap.OnDecoratorsInitialized;
            OperatorShape.DecoratorsInitialized += DataFlowDiagram.OperatorShapeDecoratorMap.OnDecoratorsInitialized;
            FormulaShapeBase.DecoratorsInitialized += DataFlowDiagram.FormulaShapeDecoratorMap.OnDecoratorsInitialized;
            CodeBlockShape.DecoratorsInitialized += DataFlowDiagram.CodeBlockShapeDecoratorMap.OnDecoratorsInitialized;
            CommentShapeBase.DecoratorsInitialized += DataFlowDiagram.CommentShapeDecoratorMap.OnDecoratorsInitialized;
            ConnectorBase.DecoratorsInitialized += DataFlowDiagram.ConnectorDecoratorMap.OnDecoratorsInitialized;
        }
        /// <summary>
        /// Associates decorators for BaseCompartmentShape
        /// </summary>
        internal static class BaseCompartmentShapeDecoratorMap
        {
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                // The sender is the shape whose decorators were just created; the cast throws if
                // anything other than a ShapeElement raises the event.
                global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape = (global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement)sender;
                AssociatedPropertyInfo associatedValueInfo = null;

                associatedValueInfo = new AssociatedPropertyInfo(DefinitionBase.DescriptionDomainPropertyId);
                // Decorators are found by name, so these strings must match the names the shape
                // defines. This binds the description text and then the name text to
                // DefinitionBase properties of the shape's element.
                ShapeElement.FindDecorator(shape.Decorators, "DescriptionDecorator").AssociateValueWith(shape.Store, associatedValueInfo);
                associatedValueInfo = new AssociatedPropertyInfo(DefinitionBase.NameDomainPropertyId);
                ShapeElement.FindDecorator(shape.Decorators, "NameDecorator").AssociateValueWith(shape.Store, associatedValueInfo);
            }
        }
        /// <summary>
        /// Associates decorators for FunctionReturnShape
        /// </summary>
        internal static class FunctionReturnShapeDecoratorMap
        {
            /// <summary>
            /// Only the shared name and description bindings apply. The FunctionCall, Record,
            /// OutputEvent, InputEvent, Input and Output maps below delegate in exactly the same
            /// way.
            /// </summary>
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                // Associated elements for base shape(s)
                DataFlowDiagram.BaseCompartmentShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
            }
        }
        /// <summary>
        /// Associates decorators for FunctionCallShape
        /// </summary>
        internal static class FunctionCallShapeDecoratorMap
        {
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                // Associated elements for base shape(s)
                DataFlowDiagram.BaseCompartmentShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
            }
        }
        /// <summary>
        /// Associates decorators for RecordShape
        /// </summary>
        internal static class RecordShapeDecoratorMap
        {
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                // Associated elements for base shape(s)
                DataFlowDiagram.BaseCompartmentShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
            }
        }
        /// <summary>
        /// Associates decorators for OutputEventShape
        /// </summary>
        internal static class OutputEventShapeDecoratorMap
        {
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                // Associated elements for base shape(s)
                DataFlowDiagram.BaseCompartmentShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
            }
        }
        /// <summary>
        /// Associates decorators for InputEventShape
        /// </summary>
        internal static class InputEventShapeDecoratorMap
        {
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                // Associated elements for base shape(s)
                DataFlowDiagram.BaseCompartmentShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
            }
        }
        /// <summary>
        /// Associates decorators for InputShape
        /// </summary>
        internal static class InputShapeDecoratorMap
        {
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                // Associated elements for base shape(s)
                DataFlowDiagram.BaseCompartmentShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
            }
        }
        /// <summary>
        /// Associates decorators for OutputShape
        /// </summary>
        internal static class OutputShapeDecoratorMap
        {
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                // Associated elements for base shape(s)
                DataFlowDiagram.BaseCompartmentShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
            }
        }
        /// <summary>
        /// Associates decorators for VariableShape
        /// </summary>
        internal static class VariableShapeDecoratorMap
        {
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape = (global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement)sender;
                AssociatedPropertyInfo associatedValueInfo = null;

                // Variable shapes show only the name, bound to the DefinitionBase name property;
                // they carry no description binding.
                associatedValueInfo = new AssociatedPropertyInfo(DefinitionBase.NameDomainPropertyId);
                ShapeElement.FindDecorator(shape.Decorators, "NameDecorator").AssociateValueWith(shape.Store, associatedValueInfo);
            }
        }
        /// <summary>
        /// Associates decorators for OperatorShape
        /// </summary>
        internal static class OperatorShapeDecoratorMap
        {
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape = (global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement)sender;
                AssociatedPropertyInfo associatedValueInfo = null;

                // The operator shape's TextDecorator displays the Operation Text property.
                associatedValueInfo = new AssociatedPropertyInfo(Operation.TextDomainPropertyId);
                ShapeElement.FindDecorator(shape.Decorators, "TextDecorator").AssociateValueWith(shape.Store, associatedValueInfo);
            }
        }
        /// <summary>
        /// Associates decorators for FormulaShape
        /// </summary>
        internal static class FormulaShapeDecoratorMap
        {
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape = (global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement)sender;
                AssociatedPropertyInfo associatedValueInfo = null;

                // Formula shapes use the same decorator name, TextDecorator, but bind it to the
                // FormulaText property.
                associatedValueInfo = new AssociatedPropertyInfo(Formula.FormulaTextDomainPropertyId);
                ShapeElement.FindDecorator(shape.Decorators, "TextDecorator").AssociateValueWith(shape.Store, associatedValueInfo);
            }
        }
        /// <summary>
        /// Associates decorators for CodeBlockShape
        /// </summary>
        internal static class CodeBlockShapeDecoratorMap
        {
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape = (global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement)sender;
                AssociatedPropertyInfo associatedValueInfo = null;

                // Bound to CodeBlock's own Name property rather than the DefinitionBase one used
                // by the compartment shapes.
                associatedValueInfo = new AssociatedPropertyInfo(CodeBlock.NameDomainPropertyId);
                ShapeElement.FindDecorator(shape.Decorators, "NameDecorator").AssociateValueWith(shape.Store, associatedValueInfo);
            }
        }
        /// <summary>
        /// Associates decorators for CommentShape
        /// </summary>
        internal static class CommentShapeDecoratorMap
        {
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape = (global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement)sender;
                AssociatedPropertyInfo associatedValueInfo = null;

                // Comment shapes display the Comment Text property.
                associatedValueInfo = new AssociatedPropertyInfo(Comment.TextDomainPropertyId);
                ShapeElement.FindDecorator(shape.Decorators, "TextDecorator").AssociateValueWith(shape.Store, associatedValueInfo);
            }
        }
        /// <summary>
        /// Associates decorators for Connector
        /// </summary>
        internal static class ConnectorDecoratorMap
        {
            public static void OnDecoratorsInitialized(object sender, EventArgs e)
            {
                global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape = (global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement)sender;
                AssociatedPropertyInfo associatedValueInfo = null;

                // The annotation text comes from the TargetAnnotation property of the flow link
                // element.
                associatedValueInfo = new AssociatedPropertyInfo(FlowElementReferencesTargetFlowElements.TargetAnnotationDomainPropertyId);
                ShapeElement.FindDecorator(shape.Decorators, "TargetAnnotationDecorator").AssociateValueWith(shape.Store, associatedValueInfo);
                // Visibility is driven by a property of the connector shape itself, hence
                // IsShapeProperty. The filter value keeps the decorator visible only while that
                // property reads as True.
                associatedValueInfo = new AssociatedPropertyInfo(ConnectorBase.TargetAnnotationVisibleDomainPropertyId);
                associatedValueInfo.IsShapeProperty = true;
                associatedValueInfo.FilteringValues.Add("True");
                ShapeElement.FindDecorator(shape.Decorators, "TargetAnnotationDecorator").AssociateVisibilityWith(shape.Store, associatedValueInfo);
            }
        }
        #endregion
        #region Connect action
        /// <summary>
        /// Each action is created lazily in OnViewMouseEnter, reused on later entries and released
        /// in Dispose. OnToolboxActionDeactivated is attached to each action once, at creation.
        /// </summary>
        FormulaCreateAction formulaCreateAction = null;
        CodeblockCreateAction codeblockCreateAction = null;
        CommentCreateAction commentCreateAction = null;
        ConnectionConnectAction connectionConnectAction = null;
        CommentConnectionConnectAction commentConnectionConnectAction = null;

        public override void OnToolboxSelectionChanged(ModelingToolboxItem toolboxItem)
        {
            // Any toolbox change ends sticky mode: the remembered id is cleared, and the action
            // active in the view stops being sticky if it is a create or connect action.
            base.OnToolboxSelectionChanged(toolboxItem);
            stickyToolboxItemId = null;
            DiagramView activeView = base.ActiveDiagramView;
            if (activeView != null)
            {
                // Create and connect actions are separate types, so each is tested in turn; any
                // other active action is left as it is.
                CreateAction createAction = activeView.ActiveMouseAction as CreateAction;
                if (createAction != null)
                {
                    createAction.StickyMode = false;
                }
                else
                {
                    ConnectAction connectAction = activeView.ActiveMouseAction as ConnectAction;
                    if (connectAction != null)
                    {
                        connectAction.StickyMode = false;
                    }
                }
            }
        }

        public override bool OnToolboxItemSelected(ModelingToolboxItem toolboxItem)
        {
            // Remembered so that OnViewMouseEnter can tell whether the toolbox still points at
            // this item.
            stickyToolboxItemId = toolboxItem.Id;
            return true;
        }
        /// <summary>
        /// Virtual hook around the view's filter test, so a subclass can change how a toolbox item
        /// is matched to an action.
        /// </summary>
        protected virtual bool SelectedToolboxItemSupportsFilterString(DiagramView activeView, string filter)
        {
            return activeView.SelectedToolboxItemSupportsFilterString(filter);
        }

        public override void OnViewMouseEnter(DiagramPointEventArgs pointArgs)
        {
            // A null argument is rejected at once; a missing active view just makes the method do
            // nothing.
            if (pointArgs == null) throw new ArgumentNullException("pointArgs");
            DiagramView activeView = this.ActiveDiagramView;
            if (activeView != null)
            {
                bool isStickyTool = false;
                // Sticky only if the toolbox selection still has the remembered id. Any other
                // selection clears the id, so going back to that item is not sticky until
                // OnToolboxItemSelected reports it again.
                ModelingToolboxItem selectedModelingToolboxItem = activeView.Toolbox.GetSelectedToolboxItem() as ModelingToolboxItem;
                if (selectedModelingToolboxItem != null && selectedModelingToolboxItem.Id == stickyToolboxItemId)
                { // Toolbox is still pointed at the sticky tool that was used to enter CreateAction mode
                    isStickyTool = true;
                }
                else
                {
                    isStickyTool = false;
                    stickyToolboxItemId = null;
                }
                MouseAction desiredMouseAction;
                // The filters are tested in this order and the first match picks the action. With
                // no match the desired action is null, which clears any toolbox action from the
                // view.
                if (SelectedToolboxItemSupportsFilterString(activeView, "Formula.1.0"))
                {
                    // Created once and then reused, so the deactivation handler is attached only
                    // at creation and not on every mouse entry.
                    if (formulaCreateAction == null)
                    {
                        formulaCreateAction = new FormulaCreateAction(this);
                        formulaCreateAction.MouseActionDeactivated += this.OnToolboxActionDeactivated;
                    }
                    // Sticky mode is refreshed on every entry, even when the cached action is
                    // reused.
                    formulaCreateAction.StickyMode = isStickyTool;
                    desiredMouseAction = formulaCreateAction;
                }
                else if (SelectedToolboxItemSupportsFilterString(activeView, "Codeblock.1.0"))
                {
                    if (codeblockCreateAction == null)
                    {
                        codeblockCreateAction = new CodeblockCreateAction(this);
                        codeblockCreateAction.MouseActionDeactivated += this.OnToolboxActionDeactivated;
                    }
                    codeblockCreateAction.StickyMode = isStickyTool;
                    desiredMouseAction = codeblockCreateAction;
                }
                else if (SelectedToolboxItemSupportsFilterString(activeView, "Comment.1.0"))
                {
                    if (commentCreateAction == null)
                    {
                        commentCreateAction = new CommentCreateAction(this);
                        commentCreateAction.MouseActionDeactivated += this.OnToolboxActionDeactivated;
                    }
                    commentCreateAction.StickyMode = isStickyTool;
                    desiredMouseAction = commentCreateAction;
                }
                else if (SelectedToolboxItemSupportsFilterString(activeView, "Connection.1.0"))
                {
                    if (connectionConnectAction == null)
                    {
                        connectionConnectAction = new ConnectionConnectAction(this);
                        connectionConnectAction.MouseActionDeactivated += this.OnToolboxActionDeactivated;
                    }
                    connectionConnectAction.StickyMode = isStickyTool;
                    desiredMouseAction = connectionConnectAction;
                }
                else if (SelectedToolboxItemSupportsFilterString(activeView, "CommentConnection.1.0"))
                {
                    if (commentConnectionConnectAction == null)
                    {
                        commentConnectionConnectAction = new CommentConnectionConnectAction(this);
                        commentConnectionConnectAction.MouseActionDeactivated += this.OnToolboxActionDeactivated;
                    }
                    commentConnectionConnectAction.StickyMode = isStickyTool;
                    desiredMouseAction = commentConnectionConnectAction;
                }
                else
                {
                    desiredMouseAction = null;
                }
                // The view is touched only when the action changes. For example, entering twice
                // with the Formula tool selected leaves the existing formula action in place and
                // only updates its sticky mode.
                if (pointArgs.DiagramClientView.ActiveMouseAction != desiredMouseAction)
                {
                    // Switch to new tool, which is either going to be null or the correct toolbox action
                    // Don't process a toolbox deactivate event from the action we're about to deactivate
                    try
                    {
                        // The flag stops OnMouseActionDeactivated from telling the toolbox its
                        // item was used when this switch deactivates the old action. The finally
                        // block resets the flag even if the assignment throws.
                        changingMouseAction = true;
                        pointArgs.DiagramClientView.ActiveMouseAction = desiredMouseAction;
                    }
                    finally
                    {
                        changingMouseAction = false;
                    }
                }
            }
        }

        /// <summary>
        /// Raised by any of the five cached actions when it deactivates.
        /// </summary>
        private void OnToolboxActionDeactivated(object sender, DiagramEventArgs e)
        {
            this.OnMouseActionDeactivated();
        }

        /// <summary>
        /// True only during the action switch in OnViewMouseEnter.
        /// </summary>
        private bool changingMouseAction;
        /// <summary>
        /// Outside an action switch, a deactivation tells the toolbox that the selected item has
        /// been used. Nothing happens when there is no active view or no toolbox.
        /// </summary>
        protected virtual void OnMouseActionDeactivated()
        {
            DiagramView diagramView = this.ActiveDiagramView;
            if (diagramView != null && diagramView.Toolbox != null)
            {
                if (!changingMouseAction)
                {
                    diagramView.Toolbox.SelectedToolboxItemUsed();
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Managed cleanup runs only when disposing. Each cached action is disposed and
                // nulled, so a repeated Dispose finds nothing left to release, and then the store
                // handlers are removed.
                if (disposing)
                {
                    if (formulaCreateAction != null)
                    {
                        formulaCreateAction.Dispose();
                        formulaCreateAction = null;
                    }
                    if (codeblockCreateAction != null)
                    {
                        codeblockCreateAction.Dispose();
                        codeblockCreateAction = null;
                    }
                    if (commentCreateAction != null)
                    {
                        commentCreateAction.Dispose();
                        commentCreateAction = null;
                    }
                    if (connectionConnectAction != null)
                    {
                        connectionConnectAction.Dispose();
                        connectionConnectAction = null;
                    }
                    if (commentConnectionConnectAction != null)
                    {
                        commentConnectionConnectAction.Dispose();
                        commentConnectionConnectAction = null;
                    }
                    // Does nothing when the compartment events were never subscribed.
                    this.UnsubscribeCompartmentItemsEvents();
                }
            }
            finally
            {
                // Placed in finally so base cleanup runs even if disposing an action or
                // unsubscribing throws.
                base.Dispose(disposing);
            }
        }
        #endregion
    }
    #endregion
}
