using System.ComponentModel;
using Microsoft.VisualStudio.Modeling.Design;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// The TypeDescriptor for the TriggerFlow that adds the Description and Priority Property of the DataFlow
	/// </summary>
	public class TriggerFlowTypeDescriptor : ElementTypeDescriptor
	{
		/// <summary>
		/// Initializes a new instance of the TriggerFlowTypeDescriptor class.
		/// </summary>
		/// <param name="parent">A parent type descriptor.</param>
		/// <param name="selectedElement">The element to be wrapped by this descriptor.</param>
		public TriggerFlowTypeDescriptor(ICustomTypeDescriptor parent, Microsoft.VisualStudio.Modeling.ModelElement selectedElement)
			: base(parent, selectedElement)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the TriggerFlowTypeDescriptor class.
		/// </summary>
		/// <param name="parent">A parent type descriptor.</param>
		/// <param name="modelElementType">The element to be wrapped by this descriptor.</param>
		public TriggerFlowTypeDescriptor(ICustomTypeDescriptor parent, System.Type modelElementType)
			: base(parent, modelElementType)
		{
		}
		
		/// <summary>
		/// Gets domain properties associated with the selected element that have
		/// PropertyBrowsable set to <see langword="true"/>.
		/// </summary>
		/// <param name="attributes">The attributes for the selected element's properties.</param>
		/// <returns>Selected element's domain properties.</returns>
		public override PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
		{
			PropertyDescriptorCollection descriptors = base.GetProperties(attributes);
			
			TriggerFlow tFlow = this.ModelElement as TriggerFlow;
			// dfModel stays null when the selection is not a TriggerFlow, for example when only a
			// type is being described.
			DataFlowModel dfModel = (tFlow == null) ? null : FindPropertyElement1(tFlow);

			// Add the properties of the DataFlowModel, unless the TriggerFlow has no DataFlowModel.
			if (dfModel != null)
			{
				Microsoft.VisualStudio.Modeling.DomainPropertyInfo domainPropertyInfo = this.Store.DomainDataDirectory.FindDomainProperty(DataFlowModel.PriorityDomainPropertyId);
				// The descriptor edits Priority on the owning DataFlowModel, not on the
				// TriggerFlow shown in the property browser.
				ElementPropertyDescriptor propDesc = new ElementPropertyDescriptor(this, dfModel, domainPropertyInfo, GetDomainPropertyAttributes(domainPropertyInfo));
				descriptors.Add(propDesc);
				
				domainPropertyInfo = this.Store.DomainDataDirectory.FindDomainProperty(DataFlowModel.DescriptionDomainPropertyId);
				propDesc = new ElementPropertyDescriptor(this, dfModel, domainPropertyInfo, GetDomainPropertyAttributes(domainPropertyInfo));
				descriptors.Add(propDesc);
			}
			
			return descriptors;
		}
		
		private static DataFlowModel FindPropertyElement1(TriggerFlow root)
		{
			DataFlowModel candidate = root.DataFlowModel;
			if (candidate == null) return null;
			return candidate;
		}
	}
}
