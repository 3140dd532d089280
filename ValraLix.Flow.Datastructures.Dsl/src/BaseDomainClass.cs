/*
 * Defines the abstract root element for the datastructures model, giving every element a Guid, a
 * Name, a Description and access to the comments that reference it. Each property keeps its value
 * in a private field, and every write goes through a nested singleton handler that compares the
 * old and new values and raises the modeling store's change notifications only when they differ.
 * The constructor assigns a fresh Guid once the base constructor has run. A validation method
 * reports a blank name when the model is saved, opened or validated from the menu, and ToString
 * pairs the name with the concrete type name.
 */
namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// DomainClass BaseDomainClass.
	/// </summary>
	[System.CLSCompliant(true)]
	[global::System.Diagnostics.DebuggerDisplayAttribute("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("102b5250-88c6-4e3e-85e9-bdac6f13c7c7")]
	
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.Datastructures.BaseDomainClass.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.Datastructures.BaseDomainClass.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	
	public abstract class BaseDomainClass : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructor, domain class Id
		/// <summary>
		/// BaseDomainClass domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x102b5250, 0x88c6, 0x4e3e, 0x85, 0xe9, 0xbd, 0xac, 0x6f, 0x13, 0xc7, 0xc7);

		/// <summary>
		/// Initializes a new instance of <see cref="BaseDomainClass"/> for deserialization.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and values assigned by the constructor.</param>
		public BaseDomainClass(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			// Runs after the base constructor has handled propertyAssignments, so a newly
			// generated Guid replaces any Guid left by that call; the write goes through
			// GuidPropertyHandler like any other property change.
			this.Guid = global::System.Guid.NewGuid();
		}
		#endregion // Constructor, domain class Id

		#region Validation Methods
		/// <summary>
		/// The validation framework finds this private method through the attribute and calls it on
		/// save, on open and when validation is requested from the menu.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethodAttribute(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateName(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
		    // Trim makes whitespace-only names count as empty: a Name of "   " trims to "" and
		    // logs an error, while " a " passes.
		    if (this.Name.Trim() == "")
		    {
		        var typename = this.GetType().Name;
		        // GetType gives the runtime class, so the message names the concrete subclass
		        // rather than BaseDomainClass.
		        var errorMessage = string.Format("The name of a {0} must not be empty.", typename);
		        // The error carries the code "BaseDomainClass.ValidateName" and is attached to
		        // this element.
		        context.LogError(errorMessage, "BaseDomainClass.ValidateName", this);
		    }
		}
		#endregion
	
		#region GuidPropertyHandler
		/// <summary>
		/// Every write to the Guid property goes through this handler, which reads and writes
		/// guidPropertyStorage directly.
		/// </summary>
		internal sealed class GuidPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<BaseDomainClass, global::System.Guid>
		{
			private GuidPropertyHandler() { }
			/// <summary>
			/// The private constructor and this static field make the handler one shared instance
			/// used for every BaseDomainClass.
			/// </summary>
			public static readonly GuidPropertyHandler Instance = new GuidPropertyHandler();
			/// <summary>
			/// Ties the handler to GuidDomainPropertyId, the same id given in the property's
			/// DomainObjectId attribute.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThroughAttribute] get { return GuidDomainPropertyId; } }
			public sealed override global::System.Guid GetValue(BaseDomainClass element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.guidPropertyStorage;
			}
			public sealed override void SetValue(BaseDomainClass element, global::System.Guid newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Reading the current value first means that assigning the same Guid again does
				// nothing: no ValueChanging, no field write and no ValueChanged.
				global::System.Guid oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					// The order matters: ValueChanging runs while the old value is still stored,
					// then the field is updated, then ValueChanged reports both values.
					this.ValueChanging(element, oldValue, newValue);
					element.guidPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region Guid domain property code

		/// <summary>
		/// Guid domain property id.
		/// </summary>
		public static readonly global::System.Guid GuidDomainPropertyId = new global::System.Guid(0x7839d12e, 0xc476, 0x4143, 0x94, 0xe5, 0x96, 0xe3, 0xdc, 0x56, 0x2c, 0x6b);

		/// <summary>
		/// Id guid of BaseDomainClass
		/// </summary>
		
		[global::System.ComponentModel.Browsable(false)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("7839d12e-c476-4143-94e5-96e3dc562c6b")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.Datastructures.BaseDomainClass/Guid.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.Datastructures.BaseDomainClass/Guid.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.Datastructures.BaseDomainClass/Guid.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		public global::System.Guid Guid
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.guidPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The setter routes through the handler so the change is compared and notified;
				// ReadOnly and Browsable(false) only affect the designer's property grid and do
				// not block this setter.
				GuidPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion


		#region NamePropertyHandler
		/// <summary>
		/// Applies the same compare, notify and store steps as GuidPropertyHandler, here for
		/// namePropertyStorage.
		/// </summary>
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<BaseDomainClass, string>
		{
			private NamePropertyHandler() { }
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
			public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThroughAttribute] get { return NameDomainPropertyId; } }
			public sealed override string GetValue(BaseDomainClass element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.namePropertyStorage;
			}
			public sealed override void SetValue(BaseDomainClass element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				// String != compares contents, so assigning an equal string raises no
				// notifications, while changing "" to null does count as a change.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region Name domain property code

		/// <summary>
		/// Name domain property id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0xc004aa98, 0x1ad1, 0x4311, 0x90, 0xfc, 0x97, 0x30, 0xeb, 0xf2, 0x84, 0x16);

		/// <summary>
		/// Displayname of the element which is shown
		/// </summary>
		
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("c004aa98-1ad1-4311-90fc-9730ebf28416")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.Datastructures.BaseDomainClass/Name.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.Datastructures.BaseDomainClass/Name.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.Datastructures.BaseDomainClass/Name.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.ElementName]
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Name carries the ElementName attribute, which marks it as the element's name for
				// the modeling framework; writes still pass through NamePropertyHandler.
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion


		#region DescriptionPropertyHandler
		/// <summary>
		/// Applies the same handler pattern to descriptionPropertyStorage.
		/// </summary>
		internal sealed class DescriptionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<BaseDomainClass, string>
		{
			private DescriptionPropertyHandler() { }
			public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();
			public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThroughAttribute] get { return DescriptionDomainPropertyId; } }
			public sealed override string GetValue(BaseDomainClass element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.descriptionPropertyStorage;
			}
			public sealed override void SetValue(BaseDomainClass element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.descriptionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region Description domain property code

		/// <summary>
		/// Description domain property id.
		/// </summary>
		public static readonly global::System.Guid DescriptionDomainPropertyId = new global::System.Guid(0x190a98a4, 0xfeaa, 0x4362, 0x96, 0x2c, 0xc0, 0x63, 0x62, 0x3c, 0x51, 0x24);

		/// <summary>
		/// A more detailed description of the element
		/// </summary>
		
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("190a98a4-feaa-4362-962c-c063623c5124")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.Datastructures.BaseDomainClass/Description.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.Datastructures.BaseDomainClass/Description.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.Datastructures.BaseDomainClass/Description.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public string Description
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.descriptionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This class does not validate Description; any string, including null, is stored
				// as given when it differs from the current value.
				DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region private properties

		/// <summary>
		/// Holds Guid.Empty only until the constructor assigns a new Guid.
		/// </summary>
		private global::System.Guid guidPropertyStorage;

		/// <summary>
		/// Starts as an empty string rather than null, so a fresh element fails ValidateName until
		/// a name is set, and ToString then yields " (TypeName)".
		/// </summary>
		private string namePropertyStorage = string.Empty;

		/// <summary>
		/// Also starts empty rather than null, matching Name.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;

		#endregion


		#region AssociationChange<Comment>
		/// <summary>
		/// Comments that reference this element.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Comment> RefComments
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the Comment elements linked to this element through the
				// CommentReferencesBaseDomainClasses relationship, looked up by the role this
				// element plays in it; virtual so subclasses can replace the lookup.
				return this.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Comment>, global::ValraLix.Flow.Datastructures.Comment>((global::System.Guid)CommentReferencesBaseDomainClasses.BaseDomainClassDomainRoleId);
			}
		}
		#endregion // AssociationChange<Comment>
		#region ToString() support
		/// <summary>
		/// Returns the name of the element followed by its type name.
		/// </summary>
		public override string ToString()
		{
			// For an element named "Speed" whose runtime type is T, returns "Speed (T)"; a null
			// Name concatenates as empty and gives " (T)".
			return this.Name + " (" + GetType().Name + ")";
		}
		#endregion
	}
}
