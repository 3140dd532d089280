#pragma warning disable 1591

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// DomainClass Field.
	/// Field described with its name and its type used inside Blocks.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("5cf58d4b-91ae-4b6e-8876-48c1821eb8eb")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.Field.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.Field.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	public partial class Field : global::ValraLix.Flow.DataFlow.FieldBase, global::ValraLix.DslTools.IDynamicCanDelete
	{
        /// <summary>
        /// Determines whether this element can be deleted.
        /// </summary>
        public bool CanDelete()
        {
            // Always false, so the designer never lets a Field be deleted on its own, whatever
            // state it is in.
            return false;
        }
		#region Constructor, domain class Id
	
		/// <summary>
		/// Field domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId =new global::System.Guid("5cf58d4b-91ae-4b6e-8876-48c1821eb8eb");
	
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Field(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(global::ValraLix.Flow.DataFlow.Field.DomainClassId)), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Field(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	    #endregion
		#region Domain Properties

		/// <summary>
		/// Storage for domain property 'Type'.
		/// </summary>
        
        private global::ValraLix.Flow.DataTypes.DataTypeString typePropertyStorage = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetValue<ValraLix.Flow.DataTypes.DataTypeString>(" ");

		/// <summary>
		/// Domain property 'Type'.
		/// The type of Instances of FieldedDefinitionBase
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.Field/Type.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("2498735d-00f3-4155-84f2-89be55160c82")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.Field/Type.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("ValraLix.Flow.DataFlow.Field/Type.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue(typeof(global::ValraLix.Flow.DataTypes.DataTypeString), " ")]
		public global::ValraLix.Flow.DataTypes.DataTypeString Type
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.typePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The setter never writes typePropertyStorage directly; routing through the
				// handler is what lets the store track the change and undo it. The getter reads
				// the field straight, so reads need no transaction.
				global::ValraLix.Flow.DataFlow.Field.TypePropertyHandler.Instance.SetValue(this, value);
			}
		}

        /// <summary>
        /// storage
        /// </summary>
        
        private string namePropertyStorage = string.Empty;

        /// <summary>
			/// Domain property 'Name' customized as 'read-only'.
			/// </summary>
			[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.Field/Name.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
			[global::System.ComponentModel.ReadOnly(true)]
			[global::Microsoft.VisualStudio.Modeling.ElementName]
			[global::Microsoft.VisualStudio.Modeling.DomainObjectId("9a97da42-8e5f-4e25-99cd-15bd905f87e3")]
			[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("ValraLix.Flow.DataFlow.Field/Name.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
			[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.Field/Name.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
			public string Name
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return namePropertyStorage;
				}
				[global::System.Diagnostics.DebuggerStepThrough]
				set
				{
					// The cast to System.String only matches the handler's type argument; it
					// changes nothing at run time.
					global::ValraLix.Flow.DataFlow.Field.NamePropertyHandler.Instance.SetValue(this, (global::System.String)value);
				}
			}

        /// <summary>
        /// storage
        /// </summary>
        
        private string descriptionPropertyStorage = string.Empty;

        /// <summary>
			/// Domain property 'Description'.
			/// </summary>
			[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.Field/Description.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
			[global::Microsoft.VisualStudio.Modeling.DomainObjectId("04ef3101-ce0b-4c1d-85f3-0e0d11cd16c1")]
			[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("ValraLix.Flow.DataFlow.Field/Description.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
			[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.Field/Description.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
			[global::System.ComponentModel.ReadOnly(true)]
			public string Description
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return descriptionPropertyStorage;
				}
				[global::System.Diagnostics.DebuggerStepThrough]
				set
				{
					// Read-only in the designer does not stop this setter; it is the only path
					// that keeps a Description change undoable.
					global::ValraLix.Flow.DataFlow.Field.DescriptionPropertyHandler.Instance.SetValue(this, (global::System.String)value);
				}
			}

		/// <summary>
		/// Storage for domain property 'StringLength'.
		/// </summary>
		private ushort stringLengthPropertyStorage;
		/// <summary>
		/// Domain property 'StringLength'.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("57250215-6f51-4f6d-8b71-134809eac930")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.Field/StringLength.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.Field/StringLength.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public ushort StringLength
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.stringLengthPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Goes through the handler so StringLength changes are tracked even though the
				// property never appears in the designer.
				global::ValraLix.Flow.DataFlow.Field.StringLengthPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region Domain Role Properties

		/// <summary>
		/// Domain role 'FieldedDefinitionBase'.
		/// Role other: FieldedDefinitionBase
		/// Multiplicity: One
		/// </summary>
		public virtual global::ValraLix.Flow.DataFlow.FieldedDefinitionBase FieldedDefinitionBase
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns null when the field is not yet linked to an owner through
				// FieldedDefinitionBaseHasFields; the multiplicity is One, but that holds only
				// once the link exists.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldDomainRoleId) as global::ValraLix.Flow.DataFlow.FieldedDefinitionBase;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting a new owner goes through the relationship, so the store replaces the
				// existing link rather than keeping two; the change is tracked like any property
				// write.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldDomainRoleId, value);
			}
		}
		#endregion
	}
	#region Domain property handler
	
	public partial class Field 
	{
		#pragma warning disable 618 // Disable obsolete warning, because virtual methods do not have attributes

		#region Type domain property handler

		/// <summary>
		/// Domain Property Id.
		/// </summary>
		public static readonly global::System.Guid TypeDomainPropertyId = new global::System.Guid("2498735d-00f3-4155-84f2-89be55160c82");

		/// <summary>
		/// Binds the Type property to its Guid and funnels every write through the change
		/// notification pair, which keeps Type edits undoable.
		/// </summary>
		internal sealed class TypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.Field, global::ValraLix.Flow.DataTypes.DataTypeString>
		{
			/// <summary>
			/// The private constructor leaves Instance as the single handler; the store looks
			/// handlers up by DomainPropertyId, so a second instance is never needed.
			/// </summary>
			private TypePropertyHandler()
			{
			}
		
			/// <summary>
			/// Domain Property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::ValraLix.Flow.DataFlow.Field.TypeDomainPropertyId; }
			}
		
			/// <summary>
			/// Get value for Type in Field
			/// </summary>
			/// <param name="element">Element to get Type for.</param>
			public sealed override global::ValraLix.Flow.DataTypes.DataTypeString GetValue(global::ValraLix.Flow.DataFlow.Field element)
			{
				// A null element is rejected before the field is read, so callers get
				// ArgumentNullException rather than NullReferenceException.
				if (element == null)
					throw new System.ArgumentNullException("element");
				
				return element.typePropertyStorage;
			}
		
			/// <summary>
			/// Set value for Type in Field
			/// </summary>
			/// <param name="element">Element to set Type for.</param>
			/// <param name="value">New value</param>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.Field element, global::ValraLix.Flow.DataTypes.DataTypeString newValue)
			{
				if (element == null)
					throw new System.ArgumentNullException("element");
				// The old value is read through GetValue rather than the field so the null check
				// above is the only guard needed here.
				global::ValraLix.Flow.DataTypes.DataTypeString oldValue = GetValue(element);
				// The equality check means assigning the current value raises no change events and
				// records nothing in the store's transaction, so reassigning the same value is
				// never an undoable step.
				if (newValue != oldValue)
				{
					// ValueChanging must run before the field is written and ValueChanged after,
					// so that listeners and the store's undo record see the old value first and
					// the new value second; writing the field outside this pair would bypass
					// change tracking.
					ValueChanging(element, oldValue, newValue);
					element.typePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Static instance of handler class
			/// </summary>
			public static readonly TypePropertyHandler Instance = new TypePropertyHandler();
		}
		#endregion
		#region Name domain property handler

		/// <summary>
		/// Domain Property Id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid("9a97da42-8e5f-4e25-99cd-15bd905f87e3");

		/// <summary>
		/// Handler for Name; the same read, compare, notify, write, notify order as the Type
		/// handler keeps renames tracked and undoable.
		/// </summary>
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.Field, global::System.String>
		{
			private NamePropertyHandler()
			{
			}
		
			/// <summary>
			/// Domain Property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::ValraLix.Flow.DataFlow.Field.NameDomainPropertyId; }
			}
		
			/// <summary>
			/// Get value for Name in Field
			/// </summary>
			/// <param name="element">Element to get Name for.</param>
			public sealed override global::System.String GetValue(global::ValraLix.Flow.DataFlow.Field element)
			{
				if (element == null)
					throw new System.ArgumentNullException("element");
				
				return element.namePropertyStorage;
			}
		
			/// <summary>
			/// Set value for Name in Field
			/// </summary>
			/// <param name="element">Element to set Name for.</param>
			/// <param name="value">New value</param>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.Field element, global::System.String newValue)
			{
				if (element == null)
					throw new System.ArgumentNullException("element");
				global::System.String oldValue = GetValue(element);
				// Strings compare by content here, so setting an equal string held in a different
				// instance is treated as no change; null and the empty default count as different
				// values.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					// Name carries ElementName, so this field is what the modelling framework
					// treats as the element's name; changing it outside this handler would leave
					// the store unaware of the rename.
					element.namePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Static instance of handler class
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
		}
		#endregion
		#region Description domain property handler

		/// <summary>
		/// Domain Property Id.
		/// </summary>
		public static readonly global::System.Guid DescriptionDomainPropertyId = new global::System.Guid("04ef3101-ce0b-4c1d-85f3-0e0d11cd16c1");

		/// <summary>
		/// Handler for Description; the property is read-only in the property grid, but code may
		/// still set it through here and the change is still tracked.
		/// </summary>
		internal sealed class DescriptionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.Field, global::System.String>
		{
			private DescriptionPropertyHandler()
			{
			}
		
			/// <summary>
			/// Domain Property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::ValraLix.Flow.DataFlow.Field.DescriptionDomainPropertyId; }
			}
		
			/// <summary>
			/// Get value for Description in Field
			/// </summary>
			/// <param name="element">Element to get Description for.</param>
			public sealed override global::System.String GetValue(global::ValraLix.Flow.DataFlow.Field element)
			{
				if (element == null)
					throw new System.ArgumentNullException("element");
				
				return element.descriptionPropertyStorage;
			}
		
			/// <summary>
			/// Set value for Description in Field
			/// </summary>
			/// <param name="element">Element to set Description for.</param>
			/// <param name="value">New value</param>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.Field element, global::System.String newValue)
			{
				if (element == null)
					throw new System.ArgumentNullException("element");
				global::System.String oldValue = GetValue(element);
				// As with Name, content equality decides whether change events fire at all.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.descriptionPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Static instance of handler class
			/// </summary>
			public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();
		}
		#endregion
		#region StringLength domain property handler

		/// <summary>
		/// Domain Property Id.
		/// </summary>
		public static readonly global::System.Guid StringLengthDomainPropertyId = new global::System.Guid("57250215-6f51-4f6d-8b71-134809eac930");

		/// <summary>
		/// Handler for StringLength; the property is hidden from the property grid by
		/// Browsable(false), so this handler is the path by which code sets it.
		/// </summary>
		internal sealed class StringLengthPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.Field, ushort>
		{
			private StringLengthPropertyHandler()
			{
			}
		
			/// <summary>
			/// Domain Property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::ValraLix.Flow.DataFlow.Field.StringLengthDomainPropertyId; }
			}
		
			/// <summary>
			/// Get value for StringLength in Field
			/// </summary>
			/// <param name="element">Element to get StringLength for.</param>
			public sealed override ushort GetValue(global::ValraLix.Flow.DataFlow.Field element)
			{
				if (element == null)
					throw new System.ArgumentNullException("element");
				
				return element.stringLengthPropertyStorage;
			}
		
			/// <summary>
			/// Set value for StringLength in Field
			/// </summary>
			/// <param name="element">Element to set StringLength for.</param>
			/// <param name="value">New value</param>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.Field element, ushort newValue)
			{
				if (element == null)
					throw new System.ArgumentNullException("element");
				ushort oldValue = GetValue(element);
				// A ushort holds 0 to 65535; the default 0 is stored until a different value is
				// set, and setting 0 again raises no events.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.stringLengthPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Static instance of handler class
			/// </summary>
			public static readonly StringLengthPropertyHandler Instance = new StringLengthPropertyHandler();
		}
		#endregion
		#pragma warning restore 618
	}
	#endregion
}
#pragma warning restore 1591
