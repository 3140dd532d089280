using System;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using ValraLix.Dsl;
using System.Text.RegularExpressions;

namespace ValraLix.Flow.DataFlow
{
	[DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlock.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.CodeBlock.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[ValidationState(ValidationState.Enabled)]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[DomainObjectId("aaf5da05-15c6-44ac-9521-117b3f82133b")]
	public class CodeBlock : TransformationBase
	{
		/// <summary>
		/// CodeBlock domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xaaf5da05, 0x15c6, 0x44ac, 0x95, 0x21, 0x11, 0x7b, 0x3f, 0x82, 0x13, 0x3b);

		/// <summary>
		/// Name domain property Id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0xf2c0c91d, 0x77b6, 0x4eef, 0xbb, 0x8c, 0x40, 0x71, 0xc9, 0x0a, 0x87, 0xe7);

		/// <summary>
		/// Description domain property Id.
		/// </summary>
		public static readonly global::System.Guid DescriptionDomainPropertyId = new global::System.Guid(0xe8094bcb, 0x6139, 0x4856, 0xac, 0xea, 0x68, 0x16, 0xa1, 0x4c, 0xfb, 0xc1);

		/// <summary>
		/// The pattern is not anchored, so ValidateCName compares the matched text with the whole
		/// name. For example, "9ab" matches only "ab" and "a b" matches only "a", and both names
		/// are rejected.
		/// </summary>
		private static readonly Regex validCNameRegex = new Regex("[a-zA-Z_][a-zA-Z0-9_]*");

        /// <summary>
        /// A string representation of this transformation block
        /// </summary>
        public override string ToString()
        {
            // For example, a block named Add gives "Add (CodeBlock)".
            return Name + " (" + this.GetType().Name + ")";
        }
        
		/// <summary>
		/// A null store passes a null partition on to the partition constructor.
		/// </summary>
		public CodeBlock(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(CodeBlock.DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Both fields start as empty strings rather than null, so the getters return "" until a
		/// value is set.
		/// </summary>
		private string namePropertyStorage = string.Empty;
		private string descriptionPropertyStorage = string.Empty;

		public CodeBlock(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Gets or sets Name property value.
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlock/Name.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.DataFlow.CodeBlock/Name.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.CodeBlock/Name.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[ElementName()]
		[DomainObjectId("f2c0c91d-77b6-4eef-bb8c-4071c90a87e7")]
		#region Property Support
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThroughAttribute()]
			get
			{
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThroughAttribute()]
			set
			{
				global::ValraLix.Flow.DataFlow.CodeBlock.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion


		/// <summary>
		/// Gets or sets Description property value.
		/// </summary>
		[CategoryResource("ValraLix.Flow.DataFlow.CodeBlock/Description.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.CodeBlock/Description.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("e8094bcb-6139-4856-acea-6816a14cfbc1")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlock/Description.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		#region Property Support
		public string Description
		{
			[global::System.Diagnostics.DebuggerStepThroughAttribute()]
			get
			{
				return this.descriptionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThroughAttribute()]
			set
			{
				global::ValraLix.Flow.DataFlow.CodeBlock.DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		/// <summary>
		/// Value handler for the CodeBlock.Name domain property.
		/// </summary>
		internal sealed partial class NamePropertyHandler : DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.CodeBlock, string>
		{
			private NamePropertyHandler() { }

			/// <summary>
			/// Gets the singleton instance of the CodeBlock.Name domain property value handler.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();

			/// <summary>
			/// Gets the Id of the CodeBlock.Name domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThroughAttribute()]
				get
				{
					return NameDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets a strongly-typed value of the property on specified element.
			/// </summary>
			public sealed override string GetValue(global::ValraLix.Flow.DataFlow.CodeBlock element)
			{
				if (element == null) throw new ArgumentNullException("element");
				return element.namePropertyStorage;
			}

			/// <summary>
			/// Sets property value on an element.
			/// </summary>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.CodeBlock element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				string oldValue = GetValue(element);
				// Setting the same value raises neither ValueChanging nor ValueChanged, so it
				// records no change.
				if (newValue != oldValue)
				{
					// Order matters: handlers of ValueChanging still see the old stored value, and
					// those of ValueChanged see the new one.
					ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}

		/// <summary>
		/// Value handler for the CodeBlock.Description domain property.
		/// </summary>
		internal sealed partial class DescriptionPropertyHandler : DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.CodeBlock, string>
		{
			private DescriptionPropertyHandler() { }

			/// <summary>
			/// Gets the singleton instance of the CodeBlock.Description domain property value handler.
			/// </summary>
			public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();

			/// <summary>
			/// Gets the Id of the CodeBlock.Description domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThroughAttribute()]
				get
				{
					return DescriptionDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets a strongly-typed value of the property on specified element.
			/// </summary>
			public sealed override string GetValue(global::ValraLix.Flow.DataFlow.CodeBlock element)
			{
				if (element == null) throw new ArgumentNullException("element");
				return element.descriptionPropertyStorage;
			}

			/// <summary>
			/// Sets property value on an element.
			/// </summary>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.CodeBlock element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				string oldValue = GetValue(element);
				// Same rule as for Name: an unchanged description raises no events.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.descriptionPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}

		/// <summary>
		/// Gets the collection containing all CodeBlockHasInputs instances where CodeBlockInputField plays the 'CodeBlockInputField' role.
		/// </summary>
		public virtual LinkedElementCollection<CodeBlockInputField> Inputs
		{
			[global::System.Diagnostics.DebuggerStepThroughAttribute()]
			get
			{
				return GetRoleCollection<LinkedElementCollection<CodeBlockInputField>, CodeBlockInputField>(global::ValraLix.Flow.DataFlow.CodeBlockHasInputs.CodeBlockDomainRoleId);
			}
		}



		/// <summary>
		/// Gets the collection containing all CodeBlockHasOutputs instances where CodeBlockOutputField plays the 'CodeBlockOutputField' role.
		/// </summary>
		public virtual LinkedElementCollection<CodeBlockOutputField> Outputs
		{
			[global::System.Diagnostics.DebuggerStepThroughAttribute()]
			get
			{
				return GetRoleCollection<LinkedElementCollection<CodeBlockOutputField>, CodeBlockOutputField>(global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs.CodeBlockDomainRoleId);
			}
		}


		/// <summary>
		/// Return true if this element can be absorbed by the specified group.
		/// </summary>
		/// <param name="rootElement">Root element for the group in which this element takes part.</param>
		/// <param name="elementGroupPrototype">Specification element for the group.</param>
		protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null)
			{
				throw new ArgumentNullException("elementGroupPrototype");
			}
			// With no root element the decision is left entirely to the base class.
			if ((null != rootElement))
			{
				DomainClassInfo rootElemented = Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

				// Input and output fields can always be merged into a block, whatever else the
				// prototype contains.
				if (rootElemented.IsDerivedFrom(CodeBlockOutputField.DomainClassId))
				{
					return true;
				}

				if (rootElemented.IsDerivedFrom(CodeBlockInputField.DomainClassId))
				{
					return true;
				}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// When all nested elements have been deserialized and added to the partition.
		/// Identify and create any appropriate element associations.
		/// </summary>
		/// <param name="sourceElement">Source model element.</param>
		/// <param name="elementGroup">Element group definition, including locally owns relationship details.</param>
		/// <exception cref="ArgumentNullException"><paramref name="sourceElement"/> is null.</exception>
		protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}

			// Outputs are checked before inputs. A field joins exactly one collection and returns
			// early, so the base merge is not run for it.
			CodeBlockOutputField output = sourceElement as CodeBlockOutputField;
			if (output != null)
			{
				Outputs.Add(output);
				return;
			}

			CodeBlockInputField input = sourceElement as CodeBlockInputField;
			if (input != null)
			{
				Inputs.Add(input);
				return;
			}

			// If we're copying this element (as opposed to cutting), just return.
			const string copyTransactionKey = "{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}";
			// An extension element pasted in a copy transaction skips the base relate step; the
			// key is looked up in the top-level transaction's context.
			if(sourceElement is ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey(copyTransactionKey))
			{
				return;
			}

			// Invoke the base
			base.MergeRelate(sourceElement, elementGroup);
		}

		/// <summary>
		/// Remove any external references to target.
		/// </summary>
		protected override void MergeDisconnect(ModelElement sourceElement)
		{
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			
			CodeBlockOutputField output = sourceElement as CodeBlockOutputField;
			if (output != null)
			{				
				// Only the links between this block and this particular field are removed.
				foreach (CodeBlockHasOutputs link in CodeBlockHasOutputs.GetLinks(this, output))
				{
					link.Delete(CodeBlockHasOutputs.CodeBlockDomainRoleId, CodeBlockHasOutputs.CodeBlockOutputFieldDomainRoleId);
				}
				return;
			}

			// Inputs are handled the same way as outputs, and they also skip the base disconnect.
			CodeBlockInputField input = sourceElement as CodeBlockInputField;
			if (input != null)
			{
				foreach (CodeBlockHasInputs link in CodeBlockHasInputs.GetLinks(this, input))
				{
					link.Delete(CodeBlockHasInputs.CodeBlockDomainRoleId, CodeBlockHasInputs.CodeBlockInputFieldDomainRoleId);
				}
				return;
			}

			base.MergeDisconnect(sourceElement);
		}





		/// <summary>
		/// Perform field validation on the Name property.
		/// </summary>
		[ValidationMethod(
			  ValidationCategories.Menu |
			  ValidationCategories.Save |
			  ValidationCategories.Open)]
		private void ValidateNames(ValidationContext context)
		{
            // Both sequences are cast to the shared base type so they can be concatenated.
            // Uniqueness is checked across inputs and outputs together, so an input and an output
            // both named "x" conflict.
            var conCast = from con in Inputs select con as CodeBlockFieldBase;
            var walCast = from wal in Outputs select wal as CodeBlockFieldBase;
            var all = conCast.Concat(walCast);

            ValidationHelper.CheckNameUniqueness(context, all, "CodeBlock.ValidateNames", r => r.Name);
            
		}

        [ValidationMethod(
        ValidationCategories.Menu |
        ValidationCategories.Save |
	    ValidationCategories.Open)]
        private void ValidateFieldsCount(ValidationContext context)
        {
            // Any single field is enough; a block with one input and no outputs passes.
            if ((Inputs.Count + Outputs.Count) == 0)
            {
                string mess = string.Format("The CodeBlock '{0}' must have at least one Parameter or one Return Value.", Name);
                context.LogError(mess, "CodeBlock.ValidateFieldsCount", new ModelElement[] { this });
            }
        }

        [ValidationMethod(
        ValidationCategories.Menu |
        ValidationCategories.Save |
	    ValidationCategories.Open)]
        private void ValidateCName(ValidationContext context)
        {
            // A whitespace-only name counts as empty. The null check comes first so Trim is never
            // called on null.
            if ((null == Name) || (Name.Trim() == ""))
            {
                string message = "The Name of a Code Block must not be empty.";

                context.LogError(message, "CodeBlock.ValidateCName", new ModelElement[] { this });
            }
            else
            {
                Match m = validCNameRegex.Match(Name);
                // A match shorter than the name means some character falls outside the identifier
                // pattern.
                if (m.Value != Name)
                {
                    string message = string.Format("The Name '{0}' of a Code Block is not a valid identifier.", Name);
                    context.LogError(message, "CodeBlock.ValidateCName", new ModelElement[] { this });                
                }
            }
        }


        [ValidationMethod(
        ValidationCategories.Menu |
        ValidationCategories.Save |
        ValidationCategories.Open)]
        private void ValidateMissingInputs(ValidationContext context)
        {
            // Only inputs are passed to this check; outputs are not part of it.
            FieldedDefinitionBase.ValidateMissingInputs(context, this, Inputs.Cast<FieldBase>(), this.Name);
        }
	}

}
