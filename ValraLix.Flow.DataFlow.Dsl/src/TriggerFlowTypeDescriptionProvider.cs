/*
 * Supplies the property-browser descriptor for TriggerFlow elements. Both CreateTypeDescriptor
 * overrides, one for an element instance and one for an element type, return a
 * TriggerFlowTypeDescriptor built on the given parent descriptor.
 */
using System;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling.Design;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// The TypeDescriptionProvider for the TriggerFlow
	/// </summary>
	internal class TriggerFlowTypeDescriptionProvider : ElementTypeDescriptionProvider
	{
		public TriggerFlowTypeDescriptionProvider()
			: base()
		{
		}
		
		protected override ElementTypeDescriptor CreateTypeDescriptor(ICustomTypeDescriptor parent, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return new TriggerFlowTypeDescriptor(parent, element);
		}
		
		protected override ElementTypeDescriptor CreateTypeDescriptor(ICustomTypeDescriptor parent, Type modelElementType)
		{
			return new TriggerFlowTypeDescriptor(parent, modelElementType);
		}
	}
}
