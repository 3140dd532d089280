/*
 * Defines the abstract domain class for the inputs and outputs of a code block, with three domain
 * properties: Name, Description and Type. Each public property reads its private backing field
 * directly but sends every write through a nested singleton handler. The handler compares the old
 * and new values and, only when they differ, raises ValueChanging, stores the new value and raises
 * ValueChanged. Within this class the backing fields are written only by those handlers, so every
 * change made through a property setter is reported to the modeling store.
 */
namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using ValraLix.Flow.DataTypes;

	/// <summary>
	/// Base class of the inputs and outputs of a CodeBlock: a named, typed parameter of the
	/// generated function.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[DomainObjectId("a21875e5-de8c-45d7-a945-30ed84797798")]
	[DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlockFieldBase.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.CodeBlockFieldBase.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	public abstract class CodeBlockFieldBase : FieldBase
	{
		/// <summary>
		/// Domain Class Id for CodeBlockFieldBase.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0xa21875e5, 0xde8c, 0x45d7, 0xa9, 0x45, 0x30, 0xed, 0x84, 0x79, 0x77, 0x98);

		/// <summary>
		/// Starts as an empty string rather than null, so a new element's Name reads "" until it is
		/// first set.
		/// </summary>
		private string namePropertyStorage = string.Empty;
		/// <summary>
		/// Also starts empty, so Description reads "" on a new element; assigning "" again is equal
		/// to it and raises no events.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;
		/// <summary>
		/// Built from " " like the type of a Field, so a new entry shows a blank type.
		/// </summary>
		private DataTypeString typePropertyStorage = SerializationUtilities.GetValue<DataTypeString>(" ");

		#region Constructor
		/// <summary>
		/// CodeBlockFieldBase domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where this instance will be created.</param>
		/// <param name="propertyAssignments">Property assignments to be set immediately after element is created.</param>
		protected CodeBlockFieldBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion // Constructor

		#region Name domain property code

		/// <summary>
		/// Domain Property Id for Name.
		/// </summary>
		public static readonly Guid NameDomainPropertyId = new Guid(0x29decced, 0x4802, 0x4371, 0xbe, 0x5f, 0xd9, 0x3a, 0xc8, 0x84, 0xed, 0x08);

		/// <summary>
		/// DomainProperty Name: the parameter name in the generated function.
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlockFieldBase/Name.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.CodeBlockFieldBase/Name.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.DataFlow.CodeBlockFieldBase/Name.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("29decced-4802-4371-be5f-d93ac884ed08")]
		[ElementName]
		public string Name
		{
			// DebuggerStepThrough makes the debugger step over this one-line accessor instead of
			// stopping inside it.
			[DebuggerStepThrough]
			get
			{
				// A read goes straight to the field, bypassing the handler, so reading raises no
				// events.
				return this.namePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// The setter never writes the field itself; the handler does the comparison and
				// raises the events around the store.
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// The private constructor together with the static Instance field keeps exactly one
		/// handler object, which every CodeBlockFieldBase shares for Name.
		/// </summary>
		internal sealed class NamePropertyHandler : DomainPropertyValueHandler<CodeBlockFieldBase, string>
		{
			private NamePropertyHandler()
			{
			}
			/// <summary>
			/// Domain Property Id for Name.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return CodeBlockFieldBase.NameDomainPropertyId; }
			}
			/// <summary>
			/// Returns the raw stored string, which may be "" or null; only a null element is
			/// rejected.
			/// </summary>
			public sealed override string GetValue(CodeBlockFieldBase element)
			{
				if (element == null) throw new ArgumentNullException("element");
				return element.namePropertyStorage;
			}
			public sealed override void SetValue(CodeBlockFieldBase element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				// The old value is captured before the write, so both ValueChanging and
				// ValueChanged receive the previous name.
				string oldValue = GetValue(element);
				// String != compares by value, so setting "In1" over "In1" does nothing, while
				// setting null over "" counts as a change.
				if (newValue != oldValue)
				{
					// ValueChanging runs while the field still holds the old value, and
					// ValueChanged runs only after the new value has been stored.
					ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Singleton handler instance.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
		}

		#endregion // Name domain property code
		#region Description domain property code

		/// <summary>
		/// Domain Property Id for Description.
		/// </summary>
		public static readonly Guid DescriptionDomainPropertyId = new Guid(0x1d424503, 0xc4f5, 0x4f93, 0xba, 0x6f, 0x35, 0x79, 0x42, 0x0e, 0x01, 0x73);

		/// <summary>
		/// DomainProperty Description
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlockFieldBase/Description.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.CodeBlockFieldBase/Description.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.DataFlow.CodeBlockFieldBase/Description.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("1d424503-c4f5-4f93-ba6f-3579420e0173")]
		public string Description
		{
			[DebuggerStepThrough]
			get
			{
				return this.descriptionPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// As with Name, the handler is what raises the change events; assigning the same
				// text is a no-op.
				DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed class DescriptionPropertyHandler : DomainPropertyValueHandler<CodeBlockFieldBase, string>
		{
			private DescriptionPropertyHandler()
			{
			}
			/// <summary>
			/// Domain Property Id for Description.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return CodeBlockFieldBase.DescriptionDomainPropertyId; }
			}
			public sealed override string GetValue(CodeBlockFieldBase element)
			{
				if (element == null) throw new ArgumentNullException("element");
				return element.descriptionPropertyStorage;
			}
			public sealed override void SetValue(CodeBlockFieldBase element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				string oldValue = GetValue(element);
				// Same value test as Name: an equal string skips both events and the store.
				if (newValue != oldValue)
				{
					// The events bracket the assignment in the same order as for Name, so
					// listeners see consistent before and after states.
					ValueChanging(element, oldValue, newValue);
					element.descriptionPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Singleton handler instance.
			/// </summary>
			public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();
		}

		#endregion // Description domain property code
		#region Type domain property code

		/// <summary>
		/// Domain Property Id for Type.
		/// </summary>
		public static readonly Guid TypeDomainPropertyId = new Guid(0xea6706e3, 0xbed4, 0x47e0, 0xaf, 0x01, 0x1c, 0x42, 0xbd, 0xae, 0x7c, 0x02);

		/// <summary>
		/// DomainProperty Type: the data type of the parameter.
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlockFieldBase/Type.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.CodeBlockFieldBase/Type.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.DataFlow.CodeBlockFieldBase/Type.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("ea6706e3-bed4-47e0-af01-1c42bdae7c02")]
		[DefaultValue(typeof(DataTypeString), " ")]
		public DataTypeString Type
		{
			[DebuggerStepThrough]
			get
			{
				return this.typePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Type changes follow the same path as Name and Description, through the
				// TypePropertyHandler singleton.
				TypePropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed class TypePropertyHandler : DomainPropertyValueHandler<CodeBlockFieldBase, DataTypeString>
		{
			private TypePropertyHandler()
			{
			}
			/// <summary>
			/// Domain Property Id for Type.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return CodeBlockFieldBase.TypeDomainPropertyId; }
			}
			public sealed override DataTypeString GetValue(CodeBlockFieldBase element)
			{
				if (element == null) throw new ArgumentNullException("element");
				// Returns the stored DataTypeString instance itself, which starts as the value
				// parsed from " ".
				return element.typePropertyStorage;
			}
			public sealed override void SetValue(CodeBlockFieldBase element, DataTypeString newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				DataTypeString oldValue = GetValue(element);
				// DataTypeString compares by value, so assigning an equal type raises no events.
				if (newValue != oldValue)
				{
					// This is reached only for a type that differs, so listeners are never told of
					// a change that does not alter the value.
					ValueChanging(element, oldValue, newValue);
					element.typePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Singleton handler instance.
			/// </summary>
			public static readonly TypePropertyHandler Instance = new TypePropertyHandler();
		}

		#endregion // Type domain property code
	}
}
