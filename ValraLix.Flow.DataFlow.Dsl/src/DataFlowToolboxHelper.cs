using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Class for providing domain model-specific toolbox items.
	/// </summary>
	public class DataFlowToolboxHelper : DataFlowToolboxHelperBase
	{
		public DataFlowToolboxHelper(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
		
		/// <summary>
		/// Creates the complete list of all Visualizer.CommonModeling.ModelingToolboxItem instances which represent domain-
		/// specific tools. This class overrides the base class definition to add operation toolbox items.
		/// </summary>
		/// <returns>The list of all Visualizer.CommonModeling.ModelingToolboxItem instances which represent domain-specific tools.</returns>
		public override IList<Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem> CreateToolboxItems()
		{
			IList<Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem> result = base.CreateToolboxItems();
			
			// Note: to create a prototype, we need a fairly complete store with available domain models.
			using (Microsoft.VisualStudio.Modeling.Store store = new Microsoft.VisualStudio.Modeling.Store())
			{
				// CoreDesignSurfaceDomainModel is loaded together with the DataFlow model so that
				// prototypes can be built in this temporary store.
				store.LoadDomainModels(typeof(Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel), typeof(DataFlowDomainModel));
				using (Microsoft.VisualStudio.Modeling.Transaction t =
				        store.TransactionManager.BeginTransaction("creating prototypes"))
				{
					// All six operation items share sort order 1 and the "Operators" tab, so their
					// order among themselves is left to the toolbox.
					result.Add(CreateOperationToolboxItem(store, "logical NOT", "Predefined formulas: logical NOT operation", "Operators", OperationKind.LogicalNot));
					result.Add(CreateOperationToolboxItem(store, "logical AND", "Predefined formulas: logical AND operation", "Operators", OperationKind.LogicalAnd));
					result.Add(CreateOperationToolboxItem(store, "logical OR", "Predefined formulas: logical OR operation", "Operators", OperationKind.LogicalOr));
					result.Add(CreateOperationToolboxItem(store, "logical XOR", "Predefined formulas: logical XOR operation", "Operators", OperationKind.LogicalXor));
					
					result.Add(CreateOperationToolboxItem(store, "True", "Predefined constant: logical TRUE", "Operators", OperationKind.True));					
					result.Add(CreateOperationToolboxItem(store, "False", "Predefined constant: logical FALSE", "Operators", OperationKind.False));
					
					// After creating items, abort the transaction so that the store is not accidentally saved with prototype elements in it.
					t.Rollback();
				}
			}
			return result;
		}
		
		// This method is called once per operation toolbox item.
		// The ElementGroupPrototype object created here serves as a prototype for all instances of the tool
		// presented in the toolbox and subsequently dragged to the design surface.
		private Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem CreateOperationToolboxItem(Microsoft.VisualStudio.Modeling.Store store, string itemName, string itemTooltip, string tabName, OperationKind operationKind)
		{
			// Kind is set before the element is added to the group, so the prototype keeps this
			// operation kind.
			Operation element = (Operation)store.ElementFactory.CreateElement(Operation.DomainClassId);
			element.Kind = operationKind;
			
			Microsoft.VisualStudio.Modeling.ElementGroup group = new Microsoft.VisualStudio.Modeling.ElementGroup(store.DefaultPartition);
			group.AddGraph(element, true);
			
			// The item name doubles as the toolbox id, so names must be unique across tools.
			Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem toolboxItem = new Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem(
				itemName,
				1,
				itemName,
				Resource.ShapeToolBitmap,
				tabName,
				tabName,
				"",
				itemTooltip,
				group.CreatePrototype(),
				new ToolboxItemFilterAttribute[] {
					new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}
			);
			
			return toolboxItem;
		}
	}
}
