using System;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;

namespace ValraLix.Flow.Datastructures
{
	#region Comment domain class

	/// <summary>
	/// ClassDoc(Comment)
	/// </summary>
	[CLSCompliant(true)]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Text = {textPropertyStorage})")]
	[DslDesign::DisplayNameResource("ValraLix.Flow.Datastructures.Comment.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("ValraLix.Flow.Datastructures.Comment.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[DomainObjectId("9da4bef2-1c9e-46af-91ba-133969349885")]
	public partial class Comment : ModelElement
	{
		#region Constructor, domain class Id

        /// <summary>
		/// Comment domain class Id.
		/// </summary>
	    public static readonly Guid DomainClassId = new Guid(0x9da4bef2, 0x1c9e, 0x46af, 0x91, 0xba, 0x13, 0x39, 0x69, 0x34, 0x98, 0x85);

        /// <summary>
		/// Initializes a new instance of <see cref="Comment"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Comment(global::Microsoft.VisualStudio.Modeling.Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="Comment"/> instance for deserialization.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Comment(global::Microsoft.VisualStudio.Modeling.Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion

		#region Domain properties

		#region Text domain property

		/// <summary>
		/// Text domain property id.
		/// </summary>
		public static readonly Guid TextDomainPropertyId = new Guid(0x8cf6d812, 0xa13a, 0x40a5, 0x9d, 0x24, 0x39, 0x06, 0x1a, 0x5a, 0x3e, 0x32);

		/// <summary>
		/// Starts as an empty string rather than null, so a new Comment reads as empty text. The
		/// setter can still store null, because nothing checks newValue.
		/// </summary>
		private string textPropertyStorage = string.Empty;
		/// <summary>
		/// Text domain property.
		/// </summary>
		[DomainObjectId("8cf6d812-a13a-40a5-9d24-39061a5a3e32")]
		[DslDesign::DisplayNameResource("ValraLix.Flow.Datastructures.Comment/Text.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("ValraLix.Flow.Datastructures.Comment/Text.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[ElementName]
		public string Text
		{
			// Lets the debugger step over this accessor, like the other generated accessors here.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
        		// Reads the storage directly, with no handler call, so reading raises no events.
        		return textPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The setter always goes through the handler instead of writing the field, so
				// every change raises the property events. A direct write to textPropertyStorage
				// would skip them.
				global::ValraLix.Flow.Datastructures.Comment.TextPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Internal helper class that handles specific processing for the Text property.
		/// </summary>
		internal sealed class TextPropertyHandler : DomainPropertyValueHandler<global::ValraLix.Flow.Datastructures.Comment, string>
		{
			/// <summary>
			/// Private constructor to usher usage through public singleton instance field.
			/// </summary>
			private TextPropertyHandler()
			{
			}

			/// <summary>
			/// Gets the id of the property handled by this instance.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				// This id must match TextDomainPropertyId and the DomainObjectId on Text, or the
				// change events would be filed under another property.
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::ValraLix.Flow.Datastructures.Comment.TextDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value of the underlying property storage.
			/// </summary>
			/// <param name="element">Element instance.</param>
			/// <returns></returns>
			public sealed override string GetValue(global::ValraLix.Flow.Datastructures.Comment element)
			{
				// A null element throws here instead of failing later on the field access.
				if (element == null) throw new ArgumentNullException("element");
				return element.textPropertyStorage;
			}

			/// <summary>
			/// Sets the value of the underlying property storage.
			/// </summary>
			/// <param name="element">Element instance.</param>
			/// <param name="newValue">New value.</param>
			public sealed override void SetValue(global::ValraLix.Flow.Datastructures.Comment element, string newValue)
			{
				// This check comes before GetValue, but GetValue checks for null too; either way a
				// null element ends in ArgumentNullException.
				if (element == null) throw new ArgumentNullException("element");
        		// The old value is read through GetValue, so this comparison uses the same storage
        		// that the getter returns.
        		string oldValue = GetValue(element);
				// Equal strings return early and raise neither ValueChanging nor ValueChanged.
				// Assigning the same text again therefore adds nothing for the store to track. The
				// comparison uses string equality, not reference equality.
				if (newValue != oldValue)
				{
					base.ValueChanging(element, oldValue, newValue);
					// Storage is written only between ValueChanging and ValueChanged, so listeners
					// see the old value first and the new value after. Swapping these steps would
					// make ValueChanging report a change that has already happened.
					element.textPropertyStorage = newValue;
					base.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Singleton instance accessor property.
			/// </summary>
			public static readonly global::ValraLix.Flow.Datastructures.Comment.TextPropertyHandler Instance = new global::ValraLix.Flow.Datastructures.Comment.TextPropertyHandler();
		}
		#endregion
		#endregion




		#region Navigation properties

		/// <summary>
		/// DomainRole DatastructureModel
		/// </summary>
		public virtual global::ValraLix.Flow.Datastructures.DatastructureModel DatastructureModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return DomainRoleInfo.GetLinkedElement(this, DatastructureModelHasComments.CommentDomainRoleId) as global::ValraLix.Flow.Datastructures.DatastructureModel; }
			[global::System.Diagnostics.DebuggerStepThrough]
			set { DomainRoleInfo.SetLinkedElement(this, DatastructureModelHasComments.CommentDomainRoleId, value); }
		}

		/// <summary>
		/// DomainRole BaseDomainClasses
		/// </summary>
		public virtual LinkedElementCollection<global::ValraLix.Flow.Datastructures.BaseDomainClass> BaseDomainClasses
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return GetRoleCollection<LinkedElementCollection<global::ValraLix.Flow.Datastructures.BaseDomainClass>, global::ValraLix.Flow.Datastructures.BaseDomainClass>(CommentReferencesBaseDomainClasses.CommentDomainRoleId); }
		}
		#endregion
	}
	#endregion

	#region RecordField domain class

	/// <summary>
	/// ClassDoc(RecordField)
	/// </summary>
	[CLSCompliant(true)]
	[DslDesign::DisplayNameResource("ValraLix.Flow.Datastructures.RecordField.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("ValraLix.Flow.Datastructures.RecordField.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[DomainObjectId("9d315bae-88c2-452b-8b43-a2154c907677")]
	public partial class RecordField : OptionalField
	{
		#region Constructor, domain class Id

        /// <summary>
		/// RecordField domain class Id.
		/// </summary>
	    public static readonly Guid DomainClassId = new Guid(0x9d315bae, 0x88c2, 0x452b, 0x8b, 0x43, 0xa2, 0x15, 0x4c, 0x90, 0x76, 0x77);

        /// <summary>
		/// Initializes a new instance of <see cref="RecordField"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public RecordField(global::Microsoft.VisualStudio.Modeling.Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="RecordField"/> instance for deserialization.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public RecordField(global::Microsoft.VisualStudio.Modeling.Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion

		#region Domain properties

		#endregion




		#region Navigation properties

		/// <summary>
		/// DomainRole Record (opposite DomainRole Fields)
		/// </summary>
		public virtual global::ValraLix.Flow.Datastructures.Record Record
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return DomainRoleInfo.GetLinkedElement(this, RecordHasFields.RecordFieldDomainRoleId) as global::ValraLix.Flow.Datastructures.Record; }
			[global::System.Diagnostics.DebuggerStepThrough]
			set { DomainRoleInfo.SetLinkedElement(this, RecordHasFields.RecordFieldDomainRoleId, value); }
		}
		#endregion
	}
	#endregion

	#region OutputEventField domain class

	/// <summary>
	/// ClassDoc(OutputEventField)
	/// </summary>
	[CLSCompliant(true)]
	[DslDesign::DisplayNameResource("ValraLix.Flow.Datastructures.OutputEventField.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("ValraLix.Flow.Datastructures.OutputEventField.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[DomainObjectId("b2da6792-63f4-4fc0-b353-f07ceb6d5a09")]
	public partial class OutputEventField : OptionalField
	{
		#region Constructor, domain class Id

        /// <summary>
		/// OutputEventField domain class Id.
		/// </summary>
	    public static readonly Guid DomainClassId = new Guid(0xb2da6792, 0x63f4, 0x4fc0, 0xb3, 0x53, 0xf0, 0x7c, 0xeb, 0x6d, 0x5a, 0x09);

        /// <summary>
		/// Initializes a new instance of <see cref="OutputEventField"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public OutputEventField(global::Microsoft.VisualStudio.Modeling.Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="OutputEventField"/> instance for deserialization.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public OutputEventField(global::Microsoft.VisualStudio.Modeling.Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion

		#region Domain properties

		#endregion




		#region Navigation properties

		/// <summary>
		/// DomainRole OutputEvent (opposite DomainRole Fields)
		/// </summary>
		public virtual global::ValraLix.Flow.Datastructures.OutputEvent OutputEvent
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return DomainRoleInfo.GetLinkedElement(this, OutputEventHasFields.OutputEventFieldDomainRoleId) as global::ValraLix.Flow.Datastructures.OutputEvent; }
			[global::System.Diagnostics.DebuggerStepThrough]
			set { DomainRoleInfo.SetLinkedElement(this, OutputEventHasFields.OutputEventFieldDomainRoleId, value); }
		}
		#endregion
	}
	#endregion
}
