#pragma warning disable 1591

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// The 'EnableableDomainClass' metaclass.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("3d1ad6b5-0ac8-4b27-8b3d-fdf60fb40c91")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.EnableableDomainClass.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.EnableableDomainClass.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[global::System.CLSCompliant(true)]
	public abstract class EnableableDomainClass : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructors, Destructor, Finalizer

		/// <summary>
		/// Initializes a new instance of <see cref="EnableableDomainClass"/> instance. Sets the Guid property.
		/// </summary> 
		/// <param name="partition">The partition.</param>
		/// <param name="propertyAssignments">Property assignments.</param>
		public EnableableDomainClass(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			// Every new element gets a fresh identifier here, after the base constructor has
			// applied the property assignments, so a Guid passed among those assignments is
			// replaced by this new value.
			this.Guid = System.Guid.NewGuid();
		}
		#endregion // Constructors, Destructor, Finalizer

		#region Base overrides

		/// <summary>
		/// Returns the class name and the instance name.
		/// </summary>
		/// <returns>The instance name followed by the class name.</returns>
		public override string ToString()
		{
			// A null Name gives just the parentheses part, because string concatenation treats
			// null as empty.
			return this.Name + " (" + this.GetType().Name + ")";
		}

		#endregion
		#region MetaAttributes
		// Metadata
		/// <summary>
		/// DomainClass Id for EnableableDomainClass.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x3d1ad6b5, 0x0ac8, 0x4b27, 0x8b, 0x3d, 0xfd, 0xf6, 0x0f, 0xb4, 0x0c, 0x91);

		#endregion
		#region Is, As, Cast
		#endregion
		#region Check for MetaAttribute
		#endregion
		#region Accessor definitions

		/// <summary>
		/// Gets or sets the value of the Enabled domain attribute.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.EnableableDomainClass/Enabled.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue(true)]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.EnableableDomainClass/Enabled.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.EnableableDomainClass/Enabled.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("f53b7244-945d-4e31-af0e-8dceddb46a6d")]
		public bool Enabled
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The getter reads the field directly and skips the handler, so reads raise no
				// change events and need no transaction.
				return this.enabledPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the property handler so that the store sees ValueChanging and
				// ValueChanged for the change; writing the field directly would bypass both
				// events.
				global::ValraLix.Flow.HardwareDescription.EnableableDomainClass.EnabledPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty Id for Enabled.
		/// </summary>
		public static readonly System.Guid EnabledDomainPropertyId = new System.Guid(0xf53b7244, 0x945d, 0x4e31, 0xaf, 0x0e, 0x8d, 0xce, 0xdd, 0xb4, 0x6a, 0x6d);
		/// <summary>
		/// Describes the property value handler for <see cref="EnableableDomainClass.Enabled" />.
		/// </summary>
		internal sealed class EnabledPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.HardwareDescription.EnableableDomainClass, System.Boolean>
		{
			/// <summary>
			/// Private constructor for singleton pattern.
			/// </summary>
			private EnabledPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Static _instance field for singleton pattern.
			/// </summary>
			public static readonly EnabledPropertyHandler Instance = new EnabledPropertyHandler();

			/// <summary>
			/// Gets the identifier for the corresponding domain property.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// The handler is tied to its property only through this identifier, so it must
					// match EnabledDomainPropertyId and the DomainObjectId on the property.
					return global::ValraLix.Flow.HardwareDescription.EnableableDomainClass.EnabledDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the specified domain property for the specified element. Domain attributes should never return null, however they may return an invalid value.
			/// </summary>
			/// <param name="element">The element whose property is being queried.</param>
			/// <returns>The value of the property for the element, which may be invalid (e.g. an uninitialized enumeration value or a string with a null reference).</returns>
			public sealed override System.Boolean GetValue(global::ValraLix.Flow.HardwareDescription.EnableableDomainClass element)
			{
				// A null element is rejected before any field is read.
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.enabledPropertyStorage;

			}
			/// <summary>
			/// Sets the value of the specified domain property on the specified element.
			/// </summary>
			/// <param name="element">The element whose property value is to be set.</param>
			/// <param name="newValue">The requested new value for the property.</param>
			public sealed override void SetValue(global::ValraLix.Flow.HardwareDescription.EnableableDomainClass element, System.Boolean newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				System.Boolean oldValue = this.GetValue(element);
				// Assigning the value already held is a no-op and raises no events.
				if (newValue != oldValue)
				{
        			// ValueChanging has to come before the field write and ValueChanged after it;
        			// listeners depend on seeing the old value first and the new value after.
        			this.ValueChanging(element, oldValue, newValue);
					element.enabledPropertyStorage = newValue;
        			this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		/// <summary>
		/// The default of true matches the DefaultValue attribute on the property; if one is
		/// changed without the other, the designer's notion of the default no longer agrees with
		/// the real initial value.
		/// </summary>
		private bool enabledPropertyStorage = true;

		/// <summary>
		/// Gets or sets the value of the Name domain attribute.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.EnableableDomainClass/Name.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.ElementName]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.EnableableDomainClass/Name.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.EnableableDomainClass/Name.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("5093df38-e225-488c-be19-bfdac25f8960")]
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Name is marked as the element name, and it starts as an empty string rather than
				// null, so ValidateName can call Trim on a new element.
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The setter accepts null as well; ValidateName would then throw on Trim instead
				// of logging an error.
				global::ValraLix.Flow.HardwareDescription.EnableableDomainClass.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty Id for Name.
		/// </summary>
		public static readonly System.Guid NameDomainPropertyId = new System.Guid(0x5093df38, 0xe225, 0x488c, 0xbe, 0x19, 0xbf, 0xda, 0xc2, 0x5f, 0x89, 0x60);
		/// <summary>
		/// Describes the property value handler for <see cref="EnableableDomainClass.Name" />.
		/// </summary>
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.HardwareDescription.EnableableDomainClass, string>
		{
			/// <summary>
			/// Private constructor for singleton pattern.
			/// </summary>
			private NamePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Static _instance field for singleton pattern.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();

			/// <summary>
			/// Gets the identifier for the corresponding domain property.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::ValraLix.Flow.HardwareDescription.EnableableDomainClass.NameDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the specified domain property for the specified element. Domain attributes should never return null, however they may return an invalid value.
			/// </summary>
			/// <param name="element">The element whose property is being queried.</param>
			/// <returns>The value of the property for the element, which may be invalid (e.g. an uninitialized enumeration value or a string with a null reference).</returns>
			public sealed override string GetValue(global::ValraLix.Flow.HardwareDescription.EnableableDomainClass element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// The value is returned exactly as stored, with no trimming or null replacement.
				return element.namePropertyStorage;

			}
			/// <summary>
			/// Sets the value of the specified domain property on the specified element.
			/// </summary>
			/// <param name="element">The element whose property value is to be set.</param>
			/// <param name="newValue">The requested new value for the property.</param>
			public sealed override void SetValue(global::ValraLix.Flow.HardwareDescription.EnableableDomainClass element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				// Strings are compared by value, so setting an equal string raises no events, and
				// a change from empty to null still counts as a change.
				if (newValue != oldValue)
				{
        			this.ValueChanging(element, oldValue, newValue);
					// The field is written only between the two notifications, so listeners on
					// ValueChanging still read the old value.
					element.namePropertyStorage = newValue;
        			this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		/// <summary>
		/// An empty string is the starting name; the validation below reports it as an error until
		/// a name is given.
		/// </summary>
		private string namePropertyStorage = string.Empty;

		/// <summary>
		/// Gets or sets the value of the Description domain attribute.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.EnableableDomainClass/Description.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.EnableableDomainClass/Description.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.EnableableDomainClass/Description.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("7c3881d2-c142-4905-81ce-46c56970fdd6")]
		public string Description
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The getter has no side effects, and a description may be empty.
				return this.descriptionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Description is not validated anywhere here, so any string, including null, is
				// accepted.
				global::ValraLix.Flow.HardwareDescription.EnableableDomainClass.DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty Id for Description.
		/// </summary>
		public static readonly System.Guid DescriptionDomainPropertyId = new System.Guid(0x7c3881d2, 0xc142, 0x4905, 0x81, 0xce, 0x46, 0xc5, 0x69, 0x70, 0xfd, 0xd6);
		/// <summary>
		/// Describes the property value handler for <see cref="EnableableDomainClass.Description" />.
		/// </summary>
		internal sealed class DescriptionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.HardwareDescription.EnableableDomainClass, string>
		{
			/// <summary>
			/// Private constructor for singleton pattern.
			/// </summary>
			private DescriptionPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Static _instance field for singleton pattern.
			/// </summary>
			public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();

			/// <summary>
			/// Gets the identifier for the corresponding domain property.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::ValraLix.Flow.HardwareDescription.EnableableDomainClass.DescriptionDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the specified domain property for the specified element. Domain attributes should never return null, however they may return an invalid value.
			/// </summary>
			/// <param name="element">The element whose property is being queried.</param>
			/// <returns>The value of the property for the element, which may be invalid (e.g. an uninitialized enumeration value or a string with a null reference).</returns>
			public sealed override string GetValue(global::ValraLix.Flow.HardwareDescription.EnableableDomainClass element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// This returns the stored string unchanged.
				return element.descriptionPropertyStorage;

			}
			/// <summary>
			/// Sets the value of the specified domain property on the specified element.
			/// </summary>
			/// <param name="element">The element whose property value is to be set.</param>
			/// <param name="newValue">The requested new value for the property.</param>
			public sealed override void SetValue(global::ValraLix.Flow.HardwareDescription.EnableableDomainClass element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				// The change notifications fire only when the value actually differs.
				if (newValue != oldValue)
				{
        			this.ValueChanging(element, oldValue, newValue);
					element.descriptionPropertyStorage = newValue;
        			this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		/// <summary>
		/// The description starts empty rather than null.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;

		/// <summary>
		/// Gets or sets the value of the Guid domain attribute.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.EnableableDomainClass/Guid.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.EnableableDomainClass/Guid.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.EnableableDomainClass/Guid.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("d1a66bd0-2987-4ea2-9ce6-3f4a91820f59")]
		public System.Guid Guid
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The identifier shown as read-only in the designer, which was set in the
				// constructor.
				return this.guidPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// ReadOnly only affects the property grid; code can still set the value, and that
				// write raises the normal change events.
				global::ValraLix.Flow.HardwareDescription.EnableableDomainClass.GuidPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty Id for Guid.
		/// </summary>
		public static readonly System.Guid GuidDomainPropertyId = new System.Guid(0xd1a66bd0, 0x2987, 0x4ea2, 0x9c, 0xe6, 0x3f, 0x4a, 0x91, 0x82, 0x0f, 0x59);
		/// <summary>
		/// Describes the property value handler for <see cref="EnableableDomainClass.Guid" />.
		/// </summary>
		internal sealed class GuidPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.HardwareDescription.EnableableDomainClass, System.Guid>
		{
			/// <summary>
			/// Private constructor for singleton pattern.
			/// </summary>
			private GuidPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Static _instance field for singleton pattern.
			/// </summary>
			public static readonly GuidPropertyHandler Instance = new GuidPropertyHandler();

			/// <summary>
			/// Gets the identifier for the corresponding domain property.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// This must match GuidDomainPropertyId so the store routes changes to this
					// handler.
					return global::ValraLix.Flow.HardwareDescription.EnableableDomainClass.GuidDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the specified domain property for the specified element. Domain attributes should never return null, however they may return an invalid value.
			/// </summary>
			/// <param name="element">The element whose property is being queried.</param>
			/// <returns>The value of the property for the element, which may be invalid (e.g. an uninitialized enumeration value or a string with a null reference).</returns>
			public sealed override System.Guid GetValue(global::ValraLix.Flow.HardwareDescription.EnableableDomainClass element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Before the constructor assigns it, this field holds Guid.Empty.
				return element.guidPropertyStorage;

			}
			/// <summary>
			/// Sets the value of the specified domain property on the specified element.
			/// </summary>
			/// <param name="element">The element whose property value is to be set.</param>
			/// <param name="newValue">The requested new value for the property.</param>
			public sealed override void SetValue(global::ValraLix.Flow.HardwareDescription.EnableableDomainClass element, System.Guid newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				System.Guid oldValue = this.GetValue(element);
				// Guid equality compares values, so assigning the same identifier again raises
				// nothing.
				if (newValue != oldValue)
				{
        			this.ValueChanging(element, oldValue, newValue);
					// The field is updated between the changing and changed notifications.
					element.guidPropertyStorage = newValue;
        			this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		/// <summary>
		/// No initializer is needed because the constructor always assigns a new Guid.
		/// </summary>
		private System.Guid guidPropertyStorage;
		#endregion
		#region Store opposite end accessors

		/// <summary>
		/// Gets the value of the reimplementation of the Comments role which returns the whole DomainRole collection.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Comment> Comments
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The collection is read live from the CommentReferencesEnableableDomainClasses
				// links where this element plays the EnableableDomainClass role, so it reflects
				// the current state of the store.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Comment>,global::ValraLix.Flow.HardwareDescription.Comment>(global::ValraLix.Flow.HardwareDescription.CommentReferencesEnableableDomainClasses.EnableableDomainClassDomainRoleId);
			}
		}

		#endregion
		#region Validation Code

		/// <summary>
		/// Validates the name to be valid, which is that it must be non empty.
		/// </summary>
		/// <param name="context">Context object used to report errors, check for cancellation, etc.</param>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save)]
		private void ValidateName(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// A name made only of whitespace counts as empty. A null Name throws here rather than
			// being reported.
			if (this.Name.Trim() == "")
			{
				// The runtime type name is used so the message names the concrete kind of element,
				// not this abstract base.
				string type_name = GetType().Name;
				string message = string.Format("The name of a {0} must not be empty.", type_name);
				// Logging an error does not stop validation; other checks still run, and the
				// element remains in the model.
				context.LogError(message, "EnableableDomainClass.ValidateName", this);
			}
		}

		#endregion Validation Code
	}
}
#pragma warning restore 1591
