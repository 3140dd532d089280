using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
using System.Drawing.Drawing2D;

namespace ValraLix.Flow.HardwareDescription
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "Generated code.")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Generated code.")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Generated code.")]
    [DescriptionResource(@"ValraLix.Flow.HardwareDescription.DriverSwimLane.Description", typeof(HardwareDescriptionDomainModel), @"ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
    [DisplayNameResource(@"ValraLix.Flow.HardwareDescription.DriverSwimLane.DisplayName", typeof(HardwareDescriptionDomainModel), @"ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
    [DomainObjectId("a624ed86-3fef-4a3e-af4c-2263f4c25f12")]
    [DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
    [CLSCompliant(true)]
    public class DriverSwimLane : SwimlaneShape
    {
        /// <summary>
        /// Must match the DomainObjectId attribute above; the store uses it to find this class's
        /// partition.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid(0xa624ed86, 0x3fef, 0x4a3e, 0xaf, 0x4c, 0x22, 0x63, 0xf4, 0xc2, 0x5f, 0x12);

        /// <summary>
        /// Style set, fields and decorators are static and shared by every DriverSwimLane; they are
        /// built once on first use.
        /// </summary>
        private static StyleSet classStyleSet;
        private static IList<ShapeField> shapeFields;
        private static IList<Decorator> decorators;

        #region Constituent design support
        /// <summary>
        /// This constructor will execute when a new instance of a shape is created from the toolbox or as a nested shape as 
        /// a result of creating a model element that displays the shape. Plugging in visual styles is a typical reason to 
        /// override this constructor. Visual styles cannot be set in InitializeResources or InitializeShape as they will be
        /// overwritten by the designer when a diagram is loaded. 
        /// </summary>
        /// <param name="store">Store where the element is to be created.</param>
        /// <param name="propertyAssignments">Initial attribute values for the element.</param>
        public DriverSwimLane(Store store, params PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
        {
        }

        /// <summary>
        /// This constructor will execute when an instance of a shape is created and placed on a diagram as a result of loading the
        /// file that persisted the diagram. This constructor is also exposed as a service on the Partition class and can therefore
        /// be used to create model elements as a result of diagram behaviour such as drag and drop or aggregate tool clicks. This
        /// form of the constructor would be used if you are inserting multiple new objects in the same transaction.
        /// </summary>
        /// <param name="partition">Partition where the element is to be created.</param>
        /// <param name="propertyAssignments">Initial attribute values for the element.</param>
        public DriverSwimLane(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
        {
        }

        #endregion
        #region Changes made to generated code
        /// <summary>
        /// A header size of zero means the lane has no header band; the name is drawn by the inner
        /// top-left decorator instead.
        /// </summary>
        public override double HeaderSize
        {
            get 
            {
                return 0;
            }
        }
        #endregion

        #region StyleSet overrides
        /// <summary>
        /// StyleSet property allows setting custom resources during the InitializeResources override.
        /// </summary>
        protected override StyleSet ClassStyleSet
        {
            get
            {
                // From a performance perspective it is recommended to predefine
                // pens and brushes in an implementation of StyleSet and then
                // override the resources on this point otherwise each time the
                // shape is initialized a new copy of the pens and brushes will be
                // created.
                if (classStyleSet == null)
                {
                    classStyleSet = CreateClassStyleSet();
                    // Make any changes to the StyleSet here before returning it.
                }
                return classStyleSet;
            }
        }
        #endregion

        #region Shape Field initialization
        /// <summary>
        /// Field Initialization
        /// </summary>
        /// <param name="shapeFields">Field Collection</param>
        public override IList<ShapeField> ShapeFields
        {
            get
            {
                if (shapeFields == null)
                {
                    shapeFields = CreateShapeFields();
                    // Make any changes to the IList<ShapeField> here before returning it.
                }
                return shapeFields;
            }
        }
        #endregion

        #region DecoratorsInitialized Event
        /// <summary>
        /// DecoratorsInitialized event
        /// </summary>
        public static event EventHandler DecoratorsInitialized;
        #endregion

        #region Decorator initialization
        /// <summary>
        /// Decorator Initialization
        /// </summary>
        /// <param name="decorators">Decorator Collection</param>
        public override IList<Decorator> Decorators
        {
            get
            {
                // Built once. DecoratorsInitialized fires only on that first build, so handlers
                // attached later never see it.
                if (decorators == null)
                {
                    decorators = CreateDecorators();
                    // Make customizations to decorators here before returning it
                    if (DecoratorsInitialized != null)
                    {
                        DecoratorsInitialized(this, EventArgs.Empty);
                    }
                }
                return decorators;
            }
        }

        /// <summary>
        /// Finds the specified decorator for this shape.
        /// </summary>
        /// <param name="decoratorName">The name of the decorator to be found.</param>
        /// <returns>The found decorator or null if no matching decorator was found.</returns>
        /// <remarks>Calling FindDriverSwimLaneDecorator when the decorators have
        /// not been instantiated will always be null.  For example, calling
        /// FindDriverSwimLaneDecorator during the DecoratorsInitialized event
        /// will return null because the event will not be raised until after the
        /// decorators have been created.
        /// </remarks>
        public static Decorator FindDriverSwimLaneDecorator(string decoratorName)
        {
            // Returns null until some instance has read Decorators, including while
            // DecoratorsInitialized is being raised.
            if (decorators == null)
            {
                return null;
            }
            return FindDecorator(decorators, decoratorName);
        }
        #region ConfigureHostShape Implementation
        /// <summary>
        /// Called by generated code after shape has been constructed
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();
            // Make customizations after shape has been constructed
            foreach (Decorator decorator in Decorators)
            {
                if (decorator.RequiresHost)
                {
                    decorator.ConfigureHostShape(this);
                }
            }
        }
        #endregion
        #endregion

        #region Changes made to generated code
        /// <summary>
        /// A zero default size leaves the lane's extent to the swimlane layout rather than a fixed
        /// starting size.
        /// </summary>
        public override SizeD DefaultSize
        {
            get
            {
                return new SizeD(0, 0);
            }
        }
        public override SwimlaneAlignment Alignment
        {
            get
            {
                return SwimlaneAlignment.Top;
            }
        }

        /// <summary>
        /// Drops onto the lane are handled by the lane itself and not passed up to the diagram.
        /// </summary>
        public override bool ForwardDragDropToParent
        {
            get
            {
                return false;
            }
        }
        #endregion

        protected override void InitializeResources(StyleSet classStyleSet)
        {
            base.InitializeResources(classStyleSet);

            // The swimlane separator becomes a thin dotted line; the width is in diagram units
            // (inches).
            PenSettings PointerPenSettings = new PenSettings();
            PointerPenSettings.DashStyle = DashStyle.Dot;
            PointerPenSettings.Width = 0.0112500009f;
            classStyleSet.OverridePen(DiagramPens.SwimlaneSeparator, PointerPenSettings);

            BrushSettings brushsettings = new BrushSettings();
            brushsettings.Color = Color.FromKnownColor(KnownColor.Gainsboro);
            classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, brushsettings);

            // A bold text font is registered under the id ShapeTextBold10, which the name field
            // below refers to by that exact string. Size 0.1388889 in is 10 pt (10 / 72).
            FontSettings fontsettingsbold10 = new FontSettings();
            fontsettingsbold10.Style = System.Drawing.FontStyle.Bold;
            fontsettingsbold10.Size=0.1388889f;
            classStyleSet.AddFont(new StyleSetResourceId("",@"ShapeTextBold10"), DiagramFonts.ShapeText, fontsettingsbold10);
        }

        protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
        {
            base.InitializeShapeFields(shapeFields);

            // The name field's default text is read from the domain model's resources under
            // DriverSwimLaneNameDecoratorDefaultText.
            TextField namechildDecorator = new TextField("NameDecorator");
            namechildDecorator.DefaultText = HardwareDescriptionDomainModel.SingletonResourceManager.GetString("DriverSwimLaneNameDecoratorDefaultText");
            namechildDecorator.DefaultFocusable = true;
            namechildDecorator.DefaultAutoSize = true;
            namechildDecorator.AnchoringBehavior.MinimumHeightInLines = 1;
            namechildDecorator.AnchoringBehavior.MinimumWidthInCharacters = 1;
            // Marked invisible to accessibility clients.
            namechildDecorator.DefaultAccessibleState = AccessibleStates.Invisible;
            namechildDecorator.DefaultFontId = new StyleSetResourceId("", "ShapeTextBold10");
            shapeFields.Add(namechildDecorator);
        }

        protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
        {
            base.InitializeDecorators(shapeFields, decorators);

            // Looks up the field by the same "NameDecorator" name used in InitializeShapeFields,
            // so the two names have to stay in sync.
            ShapeField fieldNameField = ShapeElement.FindShapeField(shapeFields, "NameDecorator");
            Decorator namechildDecorator = new ShapeDecorator(fieldNameField, ShapeDecoratorPosition.InnerTopLeft, PointD.Empty);
            decorators.Add(namechildDecorator);
        }

        /// <summary>
        /// Child shapes dropped into the lane are placed automatically.
        /// </summary>
        public override bool ShouldAutoPlaceChildShapes
        {
            get
            {
                return true;
            }
        }

    }

}
