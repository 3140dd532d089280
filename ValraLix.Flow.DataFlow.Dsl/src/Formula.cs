using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Dynamic.Core.Parser;
using System.Linq.Expressions;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.HardwareDescription.Data;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Represents a transformation using a user-defined function
	/// </summary>
	[DomainObjectId("d8124fcf-0f5b-4bb5-95cf-2beae0f0e5c6")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[DisplayNameResource("ValraLix.Flow.DataFlow.Formula.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.Formula.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[ValidationState(ValidationState.Enabled)]
	[DebuggerDisplay("{GetType().Name,nq} (FormulaText = {formulaTextPropertyStorage})")]
	public class Formula : global::ValraLix.Flow.DataFlow.TransformationBase
	{
		#region
		public override string ToString()
		{
			return this.FormulaText + " (" + this.GetType().Name + ")";
		}
		#endregion

		#region Constructor, domain properties

		#region Static domain class Id
		/// <summary>
		/// Domain class Id for Formula.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xd8124fcf, 0x0f5b, 0x4bb5, 0x95, 0xcf, 0x2b, 0xea, 0xe0, 0xf0, 0xe5, 0xc6);
		#endregion

		#region Constructor
		/// <summary>
		/// Formula domain class constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created.  If there are any duplicates in the list, the last one is used.</param>
		public Formula(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
		/// <summary>
		/// Formula domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created.  If there are any duplicates in the list, the last one is used.</param>
		public Formula(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region FormulaText domain property code
		/// <summary>
		/// FormulaText domain property id.
		/// </summary>
		public static readonly System.Guid FormulaTextDomainPropertyId = new System.Guid(0xd08c87d7, 0xa53f, 0x4237, 0x91, 0x4c, 0x9c, 0xad, 0x29, 0x38, 0xc2, 0xbf);
		/// <summary>
		/// FormulaText property value storage.
		/// </summary>
		private string formulaTextPropertyStorage = string.Empty;
		/// <summary>
		/// Description for ValraLix.Flow.DataFlow.Formula.FormulaText
		/// </summary>
		[DescriptionResource("ValraLix.Flow.DataFlow.Formula/FormulaText.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.Formula/FormulaText.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("d08c87d7-a53f-4237-914c-9cad2938c2bf")]
		[ElementName]
		[CategoryResource("ValraLix.Flow.DataFlow.Formula/FormulaText.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public string FormulaText
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return formulaTextPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::ValraLix.Flow.DataFlow.Formula.FormulaTextPropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed class FormulaTextPropertyHandler : DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.Formula, string>
		{
			/// <summary>
			/// FormulaText domain property handler instance.
			/// </summary>
			public static readonly FormulaTextPropertyHandler Instance = new FormulaTextPropertyHandler();
			private FormulaTextPropertyHandler() {}

			/// <summary>
			/// Gets the domain property id for this handler.
			/// </summary>
			public sealed override Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough] get { return FormulaTextDomainPropertyId; } }

			/// <summary>
			/// Returns the current property value for the element.
			/// </summary>
			/// <param name="element">The element to query.</param>
			/// <returns>The current value.</returns>
			public sealed override string GetValue(global::ValraLix.Flow.DataFlow.Formula element)
			{
				if(element == null)
					throw new ArgumentNullException("element");
				
				return element.formulaTextPropertyStorage;
			}

			/// <summary>
			/// Sets the property to a new value.
			/// </summary>
			/// <param name="element">The element to set.</param>
			/// <param name="newValue">The new value.</param>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.Formula element, string newValue)
			{
				if(element == null)
					throw new ArgumentNullException("element");
				
				string oldValue = GetValue(element);
				if (object.ReferenceEquals(newValue, oldValue))
					return;
				
				// Check for no actual change.
				if (newValue != null && newValue.Equals(oldValue))
					return;
				
				ValueChanging(element, oldValue, newValue);

				element.formulaTextPropertyStorage = newValue;
					
				ValueChanged(element, oldValue, newValue);
			}
		}
		#endregion

		#region Type domain property code

		/// <summary>
		/// Type domain property id.
		/// </summary>
		public static readonly System.Guid TypeDomainPropertyId = new System.Guid(0x4b9a7bc0, 0xf7e8, 0x4009, 0x95, 0x60, 0x48, 0x24, 0xae, 0x48, 0xde, 0x54);
		/// <summary>
		/// Description for ValraLix.Flow.DataFlow.Formula.Type
		/// </summary>
		[DescriptionResource("ValraLix.Flow.DataFlow.Formula/Type.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.Formula/Type.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("4b9a7bc0-f7e8-4009-9560-4824ae48de54")]
		[DomainPropertyAttribute(Kind = DomainPropertyKind.Calculated)]
		[ReadOnly(true)]
		[DefaultValueAttribute(typeof(DataTypeString), " ")]
		[CategoryResource("ValraLix.Flow.DataFlow.Formula/Type.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public DataTypeString Type
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return ((global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.Formula,DataTypeString>)global::ValraLix.Flow.DataFlow.Formula.TypePropertyHandler.Instance).GetValue(this);
			}
		}

		internal sealed class TypePropertyHandler : global::Microsoft.VisualStudio.Modeling.CalculatedPropertyValueHandler<Formula, DataTypeString>
		{
			/// <summary>
			/// Type domain property handler instance.
			/// </summary>
			public static readonly TypePropertyHandler Instance = new TypePropertyHandler();
			private TypePropertyHandler() {}

			/// <summary>
			/// Gets the domain property id for this handler.
			/// </summary>
			public sealed override Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThrough] get { return TypeDomainPropertyId; } }

			/// <summary>
			/// Returns the calculated property value for the element.
			/// </summary>
			/// <param name="element">The element to query.</param>
			/// <returns>The current value.</returns>
			public sealed override DataTypeString GetValue(global::ValraLix.Flow.DataFlow.Formula element)
			{
				if(element == null)
					throw new ArgumentNullException("element");
				
				return element.GetTypeValue();
			}
		}
		#endregion

		#endregion

		#region Type Calculation

		/// <summary>
		/// The type of the formula; set on demand only
		/// </summary>
		string type;

		/// <summary>
		/// If the type has been calculated
		/// </summary>
		internal bool typeUpToDate = false;


		/// <summary>
		/// Get the formula type
		/// </summary>
		/// <returns>The type of the formula</returns>
		public DataTypeString GetTypeValue()
		{
			// make sure type is recalculated
			if (!typeUpToDate)
			{
				// The flag is set before parsing, so a formula that fails to parse is not parsed
				// again on every read; the type stays empty until InvalidateType is called.
				typeUpToDate = true;
				type = "";

				try
				{
					ParseFormula();
				}
				catch { }
			}
			return new DataTypeString(type);
		}

		#endregion

		#region Parsing

		/// <summary>
		/// Parse the formula and store the result in type.
		/// </summary>
		private void ParseFormula()
		{
			// Each incoming link becomes a formula parameter, so the result type depends on the
			// connected sources as well as on the text.
			type = ParseFormulaHelper(FormulaText);
			typeUpToDate = true;
		}

		/// <summary>
		/// Parse <paramref name="formula"/> and return its result type.
		/// </summary>
		/// <param name="formula">The formula to parse</param>
		/// <returns>The type of the result of <paramref name="formula"/></returns>
		public string ParseFormulaHelper(string formula)
		{
			// Each incoming link adds one parameter, named by its TargetAnnotation and typed by
			// the link's type mapped to a .NET type; with no incoming links the formula can refer
			// to no parameters.
			List<ParameterExpression> parameters = new List<ParameterExpression>();
			// get in-ports
			foreach (FlowElementReferencesTargetFlowElements ffer in FlowElementReferencesTargetFlowElements.GetLinksToSourceFlowElements(this))
			{
				// convert JaDAL-Type into DSL-Type
				DslDataType type = ffer.Type.AsDslType(this.Store);
				// convert DSL-Type into .Net-Type 
				Type andouttype = DataTypeHelper.DslType2DotNet(type);

				// and create parameters
				parameters.Add(Expression.Parameter(andouttype, ffer.TargetAnnotation));
			}

			// A null result type lets the parser accept any result type; errors in the text come
			// out of here as exceptions.
			Expression exp=ParseExpression(parameters.ToArray(), null, formula);
			return DataTypeHelper.GetTypeName(exp.Type, this);
		}
		
		

		/// <summary>
		/// Uses a formula parser to parse the given expression using the given parameters.
		/// </summary>
		/// <param name="parameters">Parameters available in the expression</param>
		/// <param name="resultType">Expected result type, or null for any</param>
		/// <param name="expression">The expression text</param>
		/// <param name="values">Values referenced by the expression</param>
		/// <returns>The parsed expression</returns>
		private Expression ParseExpression(ParameterExpression[] parameters, Type resultType, string expression, params object[] values)
		{
			ExpressionParser parser = new ExpressionParser(parameters, expression, values, null);
			Expression e = parser.Parse(resultType);
			return e;
		}

		#endregion

		#region GAT

		/// <summary>
		/// Mark type as needing recalculation.
		/// </summary>
		public void InvalidateType()
		{
			// The formula-type rules call this when FormulaText or an incoming link changes or
			// goes, so the next read of Type parses again.
			typeUpToDate = false;
		}

		#endregion

		#region ValidationMethods
		/// <summary>
		/// Validates the formula
		/// </summary>
		/// <param name="context">Validation context</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateFormula(ValidationContext context)
		{
			try
			{
				// Parsing here also stores the new type and sets typeUpToDate, so running
				// validation refreshes the cached Type.
				ParseFormula();
			}
			catch (Exception ex)
			{
				// Log the parse error
				context.LogError(ex.Message, "Formula.ValidateFormula", this);
			}
		}
		#endregion
	}
}
