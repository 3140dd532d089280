namespace ValraLix.Flow.DataFlow
{
	#region Domain-specific type descriptor
	/// <summary>
	/// ProgramFlowTypeDescriptionProvider provides a TypeDescriptionProvider for the ProgramFlow domain class. 
	/// </summary>
	internal class ProgramFlowTypeDescriptionProvider : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ProgramFlowTypeDescriptionProvider()
		{
		}

		/// <summary>
		/// Create a DomainTypeDescriptor for a ModelElement instance. 
		/// </summary>
		/// <param name="parent">Parent type descriptor</param>
		/// <param name="element">ModelElement</param>
		/// <returns>The DomainTypeDescriptor class to be used for the element instance.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return new ProgramFlowTypeDescriptor(parent, element);
		}

		/// <summary>
		/// Create a DomainTypeDescriptor for a model type
		/// </summary>
		/// <param name="parent">Parent type descriptor</param>
		/// <param name="modelElementType">ModelElement</param>
		/// <returns>The DomainTypeDescriptor class to be used for the type</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::System.Type modelElementType)
		{
			return new ProgramFlowTypeDescriptor(parent, modelElementType);
		}
	}

	/// <summary>
	/// ProgramFlowTypeDescriptor is responsible for supporting the properties displayed by the ProgramFlow domain class. 
	/// </summary>
	public class ProgramFlowTypeDescriptor : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent type descriptor</param>
		/// <param name="selectedElement">ModelElement associated with this type descriptor</param>
		public ProgramFlowTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement selectedElement)
			: base(parent, selectedElement)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent type descriptor</param>
		/// <param name="modelElementType">Type of ModelElement associated with this type descriptor</param>
		public ProgramFlowTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::System.Type modelElementType)
			: base(parent, modelElementType)
		{
		}

		/// <summary>
		/// Returns the collection of PropertyDescriptors to be displayed by ProgramFlow domain class.
		/// </summary>
		/// <param name="attributes">Array of Attributes that is used as a filter</param>
		/// <returns>A collection of PropertyDescriptors</returns>
		public override global::System.ComponentModel.PropertyDescriptorCollection GetProperties(global::System.Attribute[] attributes)
		{
			global::System.ComponentModel.PropertyDescriptorCollection baseProps = base.GetProperties(attributes);
			ProgramFlow element = this.ModelElement as ProgramFlow;

			global::Microsoft.VisualStudio.Modeling.DomainPropertyInfo propertyInfo;
			global::System.Attribute[] propertyAttributes;
				DataFlowModel customPropertyObject= (element == null) ? null : FindPropertyElement1(element);
			if (customPropertyObject != null)
			{
				propertyInfo = base.Store.DomainDataDirectory.FindDomainProperty(global::ValraLix.Flow.DataFlow.DataFlowModel.PriorityDomainPropertyId);
				propertyAttributes = base.GetDomainPropertyAttributes(propertyInfo);
				baseProps.Add(new global::Microsoft.VisualStudio.Modeling.Design.ElementPropertyDescriptor(this, customPropertyObject, propertyInfo, propertyAttributes));
				propertyInfo = base.Store.DomainDataDirectory.FindDomainProperty(global::ValraLix.Flow.DataFlow.DataFlowModel.DescriptionDomainPropertyId);
				propertyAttributes = base.GetDomainPropertyAttributes(propertyInfo);
				baseProps.Add(new global::Microsoft.VisualStudio.Modeling.Design.ElementPropertyDescriptor(this, customPropertyObject, propertyInfo, propertyAttributes));
			}
			return baseProps;
		}

		// If the binding path to the parent of the element is more complex, modify the FindPropertyElement() method.
		

		private static global::ValraLix.Flow.DataFlow.DataFlowModel FindPropertyElement1(global::ValraLix.Flow.DataFlow.ProgramFlow root)
		{
					global::ValraLix.Flow.DataFlow.DataFlowModel p = 	root.DataFlowModel;
			if (p == null) return null;

					return p;
		}
	
	}
	#endregion
}
namespace ValraLix.Flow.DataFlow
{
	#region Interfaces
	#endregion
}
namespace ValraLix.Flow.DataFlow
{
	#region Variable
	#region VariableTypeDescriptor
	#endregion
	/// <summary>
	/// Defines the Variable domain class. 
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.Variable.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.Variable.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("dfafcfba-e280-4385-94e5-7bdfcd6146b9")]
	public class Variable : global::ValraLix.Flow.DataFlow.DefinitionBase
	{
		#region Validation methods
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | 
				global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | 
				global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateInputOutputCount(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			int targetCount;
			string message;
			if (!this.Readable)
			{
				targetCount = this.TargetFlowElements.Count;
				if (targetCount > 0)
				{
					message = string.Format("The Variable '{0}' is not readable. You must not create any outgoing connections.", Name);
					context.LogError(message, "Variable.ValidateInputOutputCount", this);
				}
			}
			if (!this.Writable)
			{
				int sourceCount = this.SourceFlowElements.Count;
				if (sourceCount > 0)
				{
					message = string.Format("The Variable '{0}' is not writable. You must not create any incoming connections.", Name);
					context.LogError(message, "Variable.ValidateInputOutputCount", this);
				}
			}
		}
		#endregion
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="propertyAssignments">A list of domain property assignments, which takes the form [domain property id] = [value].</param>
		public Variable(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(global::ValraLix.Flow.DataFlow.Variable.DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor that takes a Partition and optional PropertyAssignments.
		/// Do not call this constructor directly from your own code. 
		/// Use MyDomainElement(Store,params PropertyAssignment) instead.
		/// </summary>
		/// <param name="partition">The Partition that this constructor created by any derived 
		/// classes will initially be a member of. </param>
		/// <param name="propertyAssignments">A list of domain property assignments, which takes the 
		/// form [domain property id] = [value].</param>
		public Variable(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		/// <summary>
		/// technical classId for class Variable is {3752841146, 57984, 17285, 148, 229, 123, 223, 205, 97, 70, 185}
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xdfafcfba, 0xe280, 0x4385, 0x94, 0xe5, 0x7b, 0xdf, 0xcd, 0x61, 0x46, 0xb9);
		private global::ValraLix.Flow.DataTypes.DataTypeString typePropertyStorage = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetValue<global::ValraLix.Flow.DataTypes.DataTypeString>(" ");
		#region Type domain property code
		/// <summary>
		/// Type Guid properties
		/// </summary>
		public static readonly global::System.Guid TypeDomainPropertyId = new global::System.Guid(0x47aad990, 0x6a31, 0x48ba, 0x8d, 0xf0, 0x9a, 0x1e, 0xa0, 0x10, 0xdb, 0x05);
		
		/// <summary>
		/// Type property handler.
		/// This handler will be associated with every Variable that is created.
		/// </summary>
		internal sealed class TypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.Variable, global::ValraLix.Flow.DataTypes.DataTypeString>
		{
			#pragma warning disable 1591 // Disable warning for missing XML comments

			private TypePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Returns the shared instance of the handler. You can interact with the shared instance in 
			/// stateless way to perform tasks such as adding/removing the handler. 
			/// </summary>
			public static readonly global::ValraLix.Flow.DataFlow.Variable.TypePropertyHandler Instance = new global::ValraLix.Flow.DataFlow.Variable.TypePropertyHandler();
			
			/// <summary>
			/// Retrieves the identifier of the TypeDomainProperty domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::ValraLix.Flow.DataFlow.Variable.TypeDomainPropertyId;
				}
			}

			#pragma warning restore 1591
			/// <summary>
			/// Gets the value of the Type property.
			/// </summary>
			/// <param name="element">The element that is being queried for the property.</param>
			/// <returns>The value of the property.</returns>
			#pragma warning disable 1591 // Disable warning for missing XML comments
			public sealed override global::ValraLix.Flow.DataTypes.DataTypeString GetValue(global::ValraLix.Flow.DataFlow.Variable element)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				return element.typePropertyStorage;
			}
			#pragma warning restore 1591

			/// <summary>
			/// Sets the value of the Type property.
			/// </summary>
			/// <param name="element">The element that is being modified.</param>
			/// <param name="newValue">The new value of the property.</param>
			#pragma warning disable 1591 // Disable warning for missing XML comments
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.Variable element, global::ValraLix.Flow.DataTypes.DataTypeString newValue)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				global::ValraLix.Flow.DataTypes.DataTypeString oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.typePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#pragma warning restore 1591
		}
		
		/// <summary>
		/// Gets or sets the value of the Type domain property.
		/// string</summary>
		[global::System.ComponentModel.DefaultValue(typeof(global::ValraLix.Flow.DataTypes.DataTypeString), " ")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.Variable/Type.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.Variable/Type.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("ValraLix.Flow.DataFlow.Variable/Type.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("47aad990-6a31-48ba-8df0-9a1ea010db05")]		public global::ValraLix.Flow.DataTypes.DataTypeString Type
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.typePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::ValraLix.Flow.DataFlow.Variable.TypePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region ExternalVisible domain property code
		/// <summary>
		/// ExternalVisible Guid properties
		/// </summary>
		public static readonly global::System.Guid ExternalVisibleDomainPropertyId = new global::System.Guid(0xad4a93c0, 0x7041, 0x409e, 0xbc, 0x58, 0xd6, 0xa6, 0xb1, 0xdf, 0xf1, 0x76);
		
		/// <summary>
		/// ExternalVisible property handler.
		/// This handler will be associated with every Variable that is created.
		/// </summary>
		internal sealed class ExternalVisiblePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.Variable, bool>
		{
			#pragma warning disable 1591 // Disable warning for missing XML comments

			private ExternalVisiblePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Returns the shared instance of the handler. You can interact with the shared instance in 
			/// stateless way to perform tasks such as adding/removing the handler. 
			/// </summary>
			public static readonly global::ValraLix.Flow.DataFlow.Variable.ExternalVisiblePropertyHandler Instance = new global::ValraLix.Flow.DataFlow.Variable.ExternalVisiblePropertyHandler();
			
			/// <summary>
			/// Retrieves the identifier of the ExternalVisibleDomainProperty domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::ValraLix.Flow.DataFlow.Variable.ExternalVisibleDomainPropertyId;
				}
			}

			#pragma warning restore 1591
			/// <summary>
			/// Gets the value of the ExternalVisible property.
			/// </summary>
			/// <param name="element">The element that is being queried for the property.</param>
			/// <returns>The value of the property.</returns>
			#pragma warning disable 1591 // Disable warning for missing XML comments
			public sealed override bool GetValue(global::ValraLix.Flow.DataFlow.Variable element)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				return element.externalVisiblePropertyStorage;
			}
			#pragma warning restore 1591

			/// <summary>
			/// Sets the value of the ExternalVisible property.
			/// </summary>
			/// <param name="element">The element that is being modified.</param>
			/// <param name="newValue">The new value of the property.</param>
			#pragma warning disable 1591 // Disable warning for missing XML comments
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.Variable element, bool newValue)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				bool oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.externalVisiblePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#pragma warning restore 1591
		}
		
		/// <summary>
		/// Gets or sets the value of the ExternalVisible domain property.
		/// bool</summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.Variable/ExternalVisible.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.Variable/ExternalVisible.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("ValraLix.Flow.DataFlow.Variable/ExternalVisible.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("ad4a93c0-7041-409e-bc58-d6a6b1dff176")]		public bool ExternalVisible
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.externalVisiblePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::ValraLix.Flow.DataFlow.Variable.ExternalVisiblePropertyHandler.Instance.SetValue(this, value);
			}
		}
		private bool externalVisiblePropertyStorage;
		#endregion

		#region ExternalWritable domain property code
		/// <summary>
		/// ExternalWritable Guid properties
		/// </summary>
		public static readonly global::System.Guid ExternalWritableDomainPropertyId = new global::System.Guid(0xbc30f5de, 0x6b70, 0x40f3, 0xa2, 0x1c, 0x2b, 0x64, 0xa3, 0xfb, 0xc8, 0x0c);
		
		/// <summary>
		/// ExternalWritable property handler.
		/// This handler will be associated with every Variable that is created.
		/// </summary>
		internal sealed class ExternalWritablePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.Variable, bool>
		{
			#pragma warning disable 1591 // Disable warning for missing XML comments

			private ExternalWritablePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Returns the shared instance of the handler. You can interact with the shared instance in 
			/// stateless way to perform tasks such as adding/removing the handler. 
			/// </summary>
			public static readonly global::ValraLix.Flow.DataFlow.Variable.ExternalWritablePropertyHandler Instance = new global::ValraLix.Flow.DataFlow.Variable.ExternalWritablePropertyHandler();
			
			/// <summary>
			/// Retrieves the identifier of the ExternalWritableDomainProperty domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::ValraLix.Flow.DataFlow.Variable.ExternalWritableDomainPropertyId;
				}
			}

			#pragma warning restore 1591
			/// <summary>
			/// Gets the value of the ExternalWritable property.
			/// </summary>
			/// <param name="element">The element that is being queried for the property.</param>
			/// <returns>The value of the property.</returns>
			#pragma warning disable 1591 // Disable warning for missing XML comments
			public sealed override bool GetValue(global::ValraLix.Flow.DataFlow.Variable element)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				return element.externalWritablePropertyStorage;
			}
			#pragma warning restore 1591

			/// <summary>
			/// Sets the value of the ExternalWritable property.
			/// </summary>
			/// <param name="element">The element that is being modified.</param>
			/// <param name="newValue">The new value of the property.</param>
			#pragma warning disable 1591 // Disable warning for missing XML comments
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.Variable element, bool newValue)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				bool oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.externalWritablePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#pragma warning restore 1591
		}
		
		/// <summary>
		/// Gets or sets the value of the ExternalWritable domain property.
		/// bool</summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.Variable/ExternalWritable.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.Variable/ExternalWritable.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("ValraLix.Flow.DataFlow.Variable/ExternalWritable.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("bc30f5de-6b70-40f3-a21c-2b64a3fbc80c")]		public bool ExternalWritable
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.externalWritablePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::ValraLix.Flow.DataFlow.Variable.ExternalWritablePropertyHandler.Instance.SetValue(this, value);
			}
		}
		private bool externalWritablePropertyStorage;
		#endregion

		#region FromHardwareDescription domain property code
		/// <summary>
		/// FromHardwareDescription Guid properties
		/// </summary>
		public static readonly global::System.Guid FromHardwareDescriptionDomainPropertyId = new global::System.Guid(0xb986fd83, 0xbec5, 0x4c34, 0x99, 0x36, 0x0c, 0x9c, 0xa6, 0xbd, 0x9c, 0x6c);
		
		/// <summary>
		/// FromHardwareDescription property handler.
		/// This handler will be associated with every Variable that is created.
		/// </summary>
		internal sealed class FromHardwareDescriptionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.Variable, bool>
		{
			#pragma warning disable 1591 // Disable warning for missing XML comments

			private FromHardwareDescriptionPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Returns the shared instance of the handler. You can interact with the shared instance in 
			/// stateless way to perform tasks such as adding/removing the handler. 
			/// </summary>
			public static readonly global::ValraLix.Flow.DataFlow.Variable.FromHardwareDescriptionPropertyHandler Instance = new global::ValraLix.Flow.DataFlow.Variable.FromHardwareDescriptionPropertyHandler();
			
			/// <summary>
			/// Retrieves the identifier of the FromHardwareDescriptionDomainProperty domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::ValraLix.Flow.DataFlow.Variable.FromHardwareDescriptionDomainPropertyId;
				}
			}

			#pragma warning restore 1591
			/// <summary>
			/// Gets the value of the FromHardwareDescription property.
			/// </summary>
			/// <param name="element">The element that is being queried for the property.</param>
			/// <returns>The value of the property.</returns>
			#pragma warning disable 1591 // Disable warning for missing XML comments
			public sealed override bool GetValue(global::ValraLix.Flow.DataFlow.Variable element)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				return element.fromHardwareDescriptionPropertyStorage;
			}
			#pragma warning restore 1591

			/// <summary>
			/// Sets the value of the FromHardwareDescription property.
			/// </summary>
			/// <param name="element">The element that is being modified.</param>
			/// <param name="newValue">The new value of the property.</param>
			#pragma warning disable 1591 // Disable warning for missing XML comments
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.Variable element, bool newValue)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				bool oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.fromHardwareDescriptionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#pragma warning restore 1591
		}
		
		/// <summary>
		/// Gets or sets the value of the FromHardwareDescription domain property.
		/// bool</summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.Variable/FromHardwareDescription.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.Variable/FromHardwareDescription.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("ValraLix.Flow.DataFlow.Variable/FromHardwareDescription.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("b986fd83-bec5-4c34-9936-0c9ca6bd9c6c")]		public bool FromHardwareDescription
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.fromHardwareDescriptionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::ValraLix.Flow.DataFlow.Variable.FromHardwareDescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		private bool fromHardwareDescriptionPropertyStorage;
		#endregion

		#region Readable domain property code
		/// <summary>
		/// Readable Guid properties
		/// </summary>
		public static readonly global::System.Guid ReadableDomainPropertyId = new global::System.Guid(0x122f9caf, 0xd1c9, 0x4c66, 0x82, 0xba, 0xca, 0x2e, 0x7a, 0xe6, 0x18, 0x31);
		
		/// <summary>
		/// Readable property handler.
		/// This handler will be associated with every Variable that is created.
		/// </summary>
		internal sealed class ReadablePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.Variable, bool>
		{
			#pragma warning disable 1591 // Disable warning for missing XML comments

			private ReadablePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Returns the shared instance of the handler. You can interact with the shared instance in 
			/// stateless way to perform tasks such as adding/removing the handler. 
			/// </summary>
			public static readonly global::ValraLix.Flow.DataFlow.Variable.ReadablePropertyHandler Instance = new global::ValraLix.Flow.DataFlow.Variable.ReadablePropertyHandler();
			
			/// <summary>
			/// Retrieves the identifier of the ReadableDomainProperty domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::ValraLix.Flow.DataFlow.Variable.ReadableDomainPropertyId;
				}
			}

			#pragma warning restore 1591
			/// <summary>
			/// Gets the value of the Readable property.
			/// </summary>
			/// <param name="element">The element that is being queried for the property.</param>
			/// <returns>The value of the property.</returns>
			#pragma warning disable 1591 // Disable warning for missing XML comments
			public sealed override bool GetValue(global::ValraLix.Flow.DataFlow.Variable element)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				return element.readablePropertyStorage;
			}
			#pragma warning restore 1591

			/// <summary>
			/// Sets the value of the Readable property.
			/// </summary>
			/// <param name="element">The element that is being modified.</param>
			/// <param name="newValue">The new value of the property.</param>
			#pragma warning disable 1591 // Disable warning for missing XML comments
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.Variable element, bool newValue)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				bool oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.readablePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#pragma warning restore 1591
		}
		
		/// <summary>
		/// Gets or sets the value of the Readable domain property.
		/// bool</summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.Variable/Readable.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.Variable/Readable.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("ValraLix.Flow.DataFlow.Variable/Readable.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("122f9caf-d1c9-4c66-82ba-ca2e7ae61831")]		public bool Readable
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.readablePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::ValraLix.Flow.DataFlow.Variable.ReadablePropertyHandler.Instance.SetValue(this, value);
			}
		}
		private bool readablePropertyStorage;
		#endregion

		#region Writable domain property code
		/// <summary>
		/// Writable Guid properties
		/// </summary>
		public static readonly global::System.Guid WritableDomainPropertyId = new global::System.Guid(0x8bead6d4, 0xc2b8, 0x44c1, 0xb4, 0x5b, 0x42, 0x5f, 0x08, 0x2c, 0x0b, 0x79);
		
		/// <summary>
		/// Writable property handler.
		/// This handler will be associated with every Variable that is created.
		/// </summary>
		internal sealed class WritablePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.Variable, bool>
		{
			#pragma warning disable 1591 // Disable warning for missing XML comments

			private WritablePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Returns the shared instance of the handler. You can interact with the shared instance in 
			/// stateless way to perform tasks such as adding/removing the handler. 
			/// </summary>
			public static readonly global::ValraLix.Flow.DataFlow.Variable.WritablePropertyHandler Instance = new global::ValraLix.Flow.DataFlow.Variable.WritablePropertyHandler();
			
			/// <summary>
			/// Retrieves the identifier of the WritableDomainProperty domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::ValraLix.Flow.DataFlow.Variable.WritableDomainPropertyId;
				}
			}

			#pragma warning restore 1591
			/// <summary>
			/// Gets the value of the Writable property.
			/// </summary>
			/// <param name="element">The element that is being queried for the property.</param>
			/// <returns>The value of the property.</returns>
			#pragma warning disable 1591 // Disable warning for missing XML comments
			public sealed override bool GetValue(global::ValraLix.Flow.DataFlow.Variable element)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				return element.writablePropertyStorage;
			}
			#pragma warning restore 1591

			/// <summary>
			/// Sets the value of the Writable property.
			/// </summary>
			/// <param name="element">The element that is being modified.</param>
			/// <param name="newValue">The new value of the property.</param>
			#pragma warning disable 1591 // Disable warning for missing XML comments
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.Variable element, bool newValue)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				bool oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.writablePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#pragma warning restore 1591
		}
		
		/// <summary>
		/// Gets or sets the value of the Writable domain property.
		/// bool</summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.Variable/Writable.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.Variable/Writable.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("ValraLix.Flow.DataFlow.Variable/Writable.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("8bead6d4-c2b8-44c1-b45b-425f082c0b79")]		public bool Writable
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.writablePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::ValraLix.Flow.DataFlow.Variable.WritablePropertyHandler.Instance.SetValue(this, value);
			}
		}
		private bool writablePropertyStorage;
		#endregion

		#region My domain role code
		
		#endregion

		#region Rule definitions
		#endregion

	}
	#endregion
}
