namespace ValraLix.Flow.HardwareDescription
{
	#region ShapeBase class

	/// <summary>
	/// Domain class id attribute; its GUID must match DomainClassId below, since the modeling store
	/// identifies the shape class by this value.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("b9da8db9-2da7-4e95-8d30-527797aa42e6")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.PortShape.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.PortShape.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	public abstract class PortShapeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShape
	{
		/// <summary>
		/// The Id of the custom domain class represented by this custom shape
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xB9DA8DB9U, 0x2DA7, 0x4E95, 0x8D, 0x30, 0x52, 0x77, 0x97, 0xAA, 0x42, 0xE6);

		/// <summary>
		/// The default size for this custom shape
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// Width 1.5 and height 0.4 in diagram units (inches); the 0.4 height leaves room
				// for the name row at offset 0 and the description row at offset 0.15.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(1.5000000000000000E+000, 4.0000000000000002E-001);
			}
		}

		/// <summary>
		/// Initializes the resources
		/// </summary>
		/// <param name="classStyleSet">The class style set.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);

			// Initialize the shape fonts custom shape class resources
			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings shapeTextBold = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			shapeTextBold.Style = global::System.Drawing.FontStyle.Bold;
			// Font size is in diagram units: 0.11111111 inch is 1/9 inch, which is 8 points at 72
			// points per inch, matching the "ShapeTextBold8" resource name.
			shapeTextBold.Size = 0.11111111F;
			// The resource id "ShapeTextBold8" is the key the name decorator looks up; renaming it
			// here without renaming it in InitializeShapeFields leaves the name in the default
			// font.
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(global::System.String.Empty, "ShapeTextBold8"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, shapeTextBold);
		}

		/// <summary>
		/// Indicates that this shape supports a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The Background gradient mode for this custom shape
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}

		/// <summary>
		/// Gets the ShapeGeometry for this shape
		/// </summary>
		/// <value>Shape Geometry.</value>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometry ShapeGeometry
		{
			get
			{
				return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometries.RoundedRectangle;
			}
		}

		/// <summary>
		/// Initialize ShapeFields for this shape. (This method is called only once per Shape type.)
		/// </summary>
		/// <param name="shapeFields">IList containing the ShapeFields</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);

			// Add a TextField for the NameDecorator
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField nameDecoratorField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
			// The default text comes from the domain model resources; if the key is missing,
			// ResourceManager.GetString returns null and the field starts empty.
			nameDecoratorField.DefaultText = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.SingletonResourceManager.GetString("PortShapeNameDecoratorDefaultText");
			nameDecoratorField.DefaultFocusable = true;
			nameDecoratorField.DefaultAutoSize = true;
			nameDecoratorField.AnchoringBehavior.MinimumHeightInLines = 1;
			nameDecoratorField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			// Marked invisible to accessibility tools, so screen readers skip the raw text field.
			nameDecoratorField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			nameDecoratorField.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(global::System.String.Empty, "ShapeTextBold8");
			shapeFields.Add(nameDecoratorField);

			// Add a TextField for the DescriptionDecorator
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField descriptionDecoratorField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("DescriptionDecorator");
			descriptionDecoratorField.DefaultText = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.SingletonResourceManager.GetString("PortShapeDescriptionDecoratorDefaultText");
			descriptionDecoratorField.DefaultFocusable = true;
			descriptionDecoratorField.DefaultAutoSize = true;
			descriptionDecoratorField.AnchoringBehavior.MinimumHeightInLines = 1;
			descriptionDecoratorField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			descriptionDecoratorField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// No font id is set, so the description uses the style set's default shape text font
			// rather than the bold one.
			shapeFields.Add(descriptionDecoratorField);

			// Add a ChevronButtonField for the ExpandCollapseDecorator
			global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField expandCollapseDecoratorField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField("ExpandCollapseDecorator");
			// The chevron can be neither selected nor focused, so clicking it toggles the
			// compartment without taking the selection from the shape.
			expandCollapseDecoratorField.DefaultSelectable = false;
			expandCollapseDecoratorField.DefaultFocusable = false;
			shapeFields.Add(expandCollapseDecoratorField);
		}

		/// <summary>
		/// Initialize decorators for this shape. (This method is called only once per Shape type.)
		/// </summary>
		/// <param name="shapeFields">IList containing the ShapeFields of this ShapeElement</param>
		/// <param name="decorators">IList containing the Decorators of this ShapeElement</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);

			// Make NameDecorator a child of this custom shape
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField nameDecoratorField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			// The name sits 0.2 inch in from the left edge at the top, which leaves room to the
			// left of the text.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator nameShapeDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(nameDecoratorField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD(0.2000000000000000E+000, 0.0000000000000000E+000));
			decorators.Add(nameShapeDecorator);

			// Make DescriptionDecorator a child of this custom shape
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField descriptionDecoratorField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "DescriptionDecorator");
			// Same left inset as the name but 0.15 inch lower, so the description sits one text
			// row below the name.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator descriptionShapeDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(descriptionDecoratorField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD(0.2000000000000000E+000, 0.1500000000000000E+000));
			decorators.Add(descriptionShapeDecorator);

			// Make ExpandCollapseDecorator a child of this custom shape
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField expandCollapseDecoratorField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "ExpandCollapseDecorator");
			// The cast to ToggleButtonField only works because this field was created as a
			// ChevronButtonField in InitializeShapeFields; changing that field type breaks this
			// line.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator expandCollapseButtonDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ExpandCollapseDecorator(this.Store, (global::Microsoft.VisualStudio.Modeling.Diagrams.ToggleButtonField)expandCollapseDecoratorField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopRight, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(expandCollapseButtonDecorator);
		}

		/// <summary>
		/// Supports bounds fixup for this shape. This allows the decorators to be repositioned
		/// to match the behavior of DSL Tools.
		/// </summary>
		/// <param name="fixupState">Bounds fixup state</param>
		/// <param name="iteration">Fixup iteration count. No other shape fixups are guaranteed to have taken place.</param>
		/// <param name="createdDuringViewFixup">True if the shape was created during view fixup, false otherwise.</param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			// The base fixup runs first, so decorator hosts are repositioned against bounds the
			// base class has already settled.
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);

			// Perform standard decorator fixup on iteration 0
			if (iteration == 0)
			{
				// Only the first iteration moves decorator hosts; later iterations would move them
				// again after other shapes have already laid out.
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
				{
					// Only fix up if the decorator is a shape with a host
					if (decorator.RequiresHost)
					{
						// Moves the shape that hosts the decorator to match the decorator
						// position, for decorators drawn on a separate host shape.
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}

		#region Compartment support

		/// <summary>
		/// Always show the header for a single compartment.
		/// </summary>
		public override bool IsSingleCompartmentHeaderVisible
		{
			get
			{
				return true;
			}
		}

		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;

		/// <summary>
		/// Provides the <see cref="CompartmentDescription"/>s for the shape.
		/// </summary>
		/// <returns></returns>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			// The cache is static and shared by every instance and every derived type; it is
			// filled once on first call, and the method returns the same array after that.
			if (compartmentDescriptions == null)
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();

				int index = 0;
				if (baseDescriptions != null)
				{
					index = baseDescriptions.Length;
				}
				// The array is only as long as the base descriptions, so this shape adds no
				// compartments of its own; with no base descriptions it is empty, not null.
				compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[index];
				if (baseDescriptions != null)
				{
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
			}
			return compartmentDescriptions;
		}

		private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;

		/// <summary>
		/// Get the CompartmentMappings for MELs assignable to melType.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
		{
			// melType is the type of the model element list being mapped; a null type cannot be
			// looked up and is rejected.
			if (melType == null) throw new global::System.ArgumentNullException("melType");

			// The static dictionary is created empty and never filled here, so every lookup falls
			// through to the empty array unless a derived type adds entries.
			if (compartmentMappings == null)
			{
				compartmentMappings = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
			}

			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] cm;
			// Exact type match first; otherwise the nearest registered base type is used.
			if (compartmentMappings.TryGetValue(melType, out cm))
			{
				return cm; // cache hit 
			}

			// cache miss: find most specific type in compartmentMappings match melType
			global::System.Type mostSpecificType = null;
			foreach (global::System.Type t in compartmentMappings.Keys)
			{
				// Keeps the most derived registered type that melType can be assigned to; for
				// example, with entries for A and B where B derives from A, a melType derived from
				// B picks B.
				if (t.IsAssignableFrom(melType) && (mostSpecificType == null || mostSpecificType.IsAssignableFrom(t)))
				{
					mostSpecificType = t;
				}
			}

			if (mostSpecificType != null)
			{
				return compartmentMappings[mostSpecificType];
			}

			// No mapping applies: an empty array, never null, so callers can iterate without a
			// null check.
			return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0];
		}
		#endregion

		#region Constructor, domain model reference

		/// <summary>
		/// PortShapeBase Constructor
		/// </summary>
		protected PortShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{ }

		#endregion
	}
	#endregion // ShapeBase class


	#region ShapeModel class

	/// <summary>
	/// Represents a custom shape for the <see cref="Port"/> domain class.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public abstract class PortShape : PortShapeBase
	{
		#region Constructor, domain model reference

		/// <summary>
		/// PortShape Constructor
		/// </summary>
		protected PortShape(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{ }
		#endregion


		#region Initialization of resources



		/// <summary>
		/// Initializes the instance resources that use styleset settings that are specific to this instance of the custom shape
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();

			// The model element may not be a Port or may be missing; then the class default
			// background stays.
			Port port = this.ModelElement as Port;
			if (port != null)
				this.SetBackgroundColor(port.Enabled);
		}


		#endregion



		#region Updating references to resources


		/// <summary>
		/// Call after Port.Enabled changes so the background follows the new state.
		/// </summary>
		internal void SetBackgroundColor(bool enabled)
		{

			if (enabled)
			{
				// Enabled: the brush from the class style set is copied back over any grey
				// override left by an earlier disable.
				global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings = this.ClassStyleSet.GetOverriddenBrushSettings(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground);
				this.StyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brushSettings);
			}
			else
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
				// Disabled: the background is a single flat colour from the constants class.
				brushSettings.Color = HardwareDescriptionConstants.DISABLED_SHAPE_BACKGROUND_COLOR;
				this.StyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brushSettings);
			}

			// Invalidate forces a repaint; without it the new colour only shows at the next
			// redraw.
			this.Invalidate();
		}
		#endregion

		#region Compartment support

		/// <summary>
		/// Attaches the enabled/disabled image getter to each element list mapping; other mapping
		/// types are left unchanged. The same array is changed in place and returned.
		/// </summary>
		protected global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] ShowIconsForEnableableFileds(global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] mappings)
		{
			foreach (var mapping in mappings)
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping cm = mapping as global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping;
				if (cm != null)
				{
					cm.ImageGetter = new global::Microsoft.VisualStudio.Modeling.Diagrams.DisplayImageGetter(this.ListItemDisplayImageGetterForEnableableFields);
				}
			}

			return mappings;
		}

		/// <summary>
		/// Gets the display string for model element in the compartment.
		/// </summary>
		/// <param name="element">Model element.</param>
		/// <returns>The display string for the model element.</returns>
		private string ListItemDisplayStringGetterForEnableableFields(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Items that are not EnableableFieldBase use ToString().
			if (!(element is EnableableFieldBase))
				return element.ToString();

			EnableableFieldBase e = (EnableableFieldBase)element;
			// Disabled fields show in parentheses, e.g. "Reset" becomes "(Reset)".
			return e.Enabled ? e.Name : "(" + e.Name + ")";
		}

		/// <summary>
		/// Gets the display image for the model element in the compartment
		/// </summary>
		/// <param name="element">Model element.</param>
		/// <returns>The display image for the model element.</returns>
		private global::System.Drawing.Image ListItemDisplayImageGetterForEnableableFields(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Items that are not EnableableFieldBase always get the enabled icon.
			if (!(element is EnableableFieldBase))
				return HardwareDescription.Resource.FieldEnabled;
			return ((EnableableFieldBase)element).Enabled ? HardwareDescription.Resource.FieldEnabled : HardwareDescription.Resource.FieldDisabled;
		}

		#endregion

	}
	#endregion // ShapeModel class
}
