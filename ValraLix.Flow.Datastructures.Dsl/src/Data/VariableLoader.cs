/*
 * Converts a Variable to VariableData and back, copying ExternalWritable, Type and InitialValue
 * after the ExternalVisibleDomainClass fields. This loader copies no nested elements, so both
 * directions are plain property copies, plus ModelVersion taken from the owning model on the way
 * out.
 */
using System;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures.Data
{
	#region Class Variable: partner class to Variable that contains conversion methods.

	[CLSCompliant(true)]
	public static class VariableLoader
	{
		public static void ToDataClass(this Variable domainclass, VariableData dataclass)
		{
			((ExternalVisibleDomainClass)domainclass).ToDataClass((ExternalVisibleDomainClassData) dataclass);
			dataclass.ExternalWritable=domainclass.ExternalWritable;
			dataclass.Type=domainclass.Type;
			dataclass.InitialValue=domainclass.InitialValue;
            // Runs last, after all property copies. It reads DatastructureModel.Version, so the
            // Variable needs to be attached to a DatastructureModel.
            AdditionalToDataClass(domainclass, dataclass);
		}
		
		public static void ToDomainClass(this VariableData dataclass, Variable domainclass)
		{
			((ExternalVisibleDomainClassData)dataclass).ToDomainClass((ExternalVisibleDomainClass)domainclass);
			domainclass.ExternalWritable=dataclass.ExternalWritable;
			domainclass.Type=dataclass.Type;
			domainclass.InitialValue=dataclass.InitialValue;
		}
		
		public static Variable ToDomainClass(this VariableData dataclass, Partition partition)
		{
    		// The null check always passes, so each call makes a new Variable in the partition and
    		// fills it from the data.
    		Variable domainClass=null;
			if(domainClass==null)
			{
				domainClass = new Variable(partition);
				dataclass.ToDomainClass(domainClass);
			}
			return domainClass;
		}
		
		public static VariableData ToDataClass(this Variable domainclass)
		{
    		VariableData dataClass=null;
			if(dataClass==null)
			{
				dataClass = new VariableData();
				domainclass.ToDataClass(dataClass);
			}
			return dataClass;
		}

        private static void AdditionalToDataClass(Variable domainclass, VariableData dataclass)
        {
            dataclass.ModelVersion = domainclass.DatastructureModel.Version;
        }
    }
	#endregion
}
