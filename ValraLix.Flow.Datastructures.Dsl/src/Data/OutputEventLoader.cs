/*
 * Converts an OutputEvent and its Fields collection to OutputEventData and back, building on the
 * ExternalVisibleDomainClass copy for inherited properties. In the data direction it also stamps
 * the owning model's Version into ModelVersion.
 */
using System;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures.Data
{
	#region Class OutputEvent: partner class to OutputEvent that contains conversion methods.

	[CLSCompliant(true)]
	public static class OutputEventLoader
	{
		public static void ToDataClass(this OutputEvent domainclass, OutputEventData dataclass)
		{
			((ExternalVisibleDomainClass)domainclass).ToDataClass((ExternalVisibleDomainClassData) dataclass);
			// Each field is converted by its own loader and appended, so the data object's Fields
			// follow the order of the domain collection.
			foreach(var nestedclass in domainclass.Fields)
			{
				var nestedDataClass=nestedclass.ToDataClass();
				dataclass.Fields.Add(nestedDataClass);
			}
            AdditionalToDataClass(domainclass, dataclass);
		}
		
		public static void ToDomainClass(this OutputEventData dataclass, OutputEvent domainclass)
		{
			((ExternalVisibleDomainClassData)dataclass).ToDomainClass((ExternalVisibleDomainClass)domainclass);
			foreach(var nestedDataClass in dataclass.Fields)
			{
				var nestedclass=nestedDataClass.ToDomainClass(domainclass.Partition);
				domainclass.Fields.Add(nestedclass);
			}
		}
		
		public static OutputEvent ToDomainClass(this OutputEventData dataclass, Partition partition)
		{
    		// The null test always passes, so each call makes a new OutputEvent in the partition.
    		OutputEvent domainClass=null;
			if(domainClass==null)
			{
				domainClass = new OutputEvent(partition);
				dataclass.ToDomainClass(domainClass);
			}
			return domainClass;
		}
		
		public static OutputEventData ToDataClass(this OutputEvent domainclass)
		{
    		OutputEventData dataClass=null;
			if(dataClass==null)
			{
				dataClass = new OutputEventData();
				domainclass.ToDataClass(dataClass);
			}
			return dataClass;
		}

        private static void AdditionalToDataClass(OutputEvent domainclass, OutputEventData dataclass)
        {
            // Reads through the owning DatastructureModel, so the event must belong to a model.
            // The reverse conversion does not read ModelVersion back.
            dataclass.ModelVersion = domainclass.DatastructureModel.Version;
        }
    }
	#endregion
}
