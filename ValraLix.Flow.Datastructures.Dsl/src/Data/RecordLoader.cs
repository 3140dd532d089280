/*
 * Converts a Record, its RecordId and its Fields to RecordData and back. It builds on the
 * BaseDomainClass copy directly, not on the externally visible layer, and in the data direction
 * adds the owning model's Version as ModelVersion.
 */
using System;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures.Data
{
	#region Class Record: partner class to Record that contains conversion methods.

	[CLSCompliant(true)]
	public static class RecordLoader
	{
		public static void ToDataClass(this Record domainclass, RecordData dataclass)
		{
			((BaseDomainClass)domainclass).ToDataClass((BaseDomainClassData) dataclass);
			dataclass.RecordId=domainclass.RecordId;
			foreach(var nestedclass in domainclass.Fields)
			{
				var nestedDataClass=nestedclass.ToDataClass();
				dataclass.Fields.Add(nestedDataClass);
			}
            AdditionalToDataClass(domainclass, dataclass);
		}
		
		public static void ToDomainClass(this RecordData dataclass, Record domainclass)
		{
			((BaseDomainClassData)dataclass).ToDomainClass((BaseDomainClass)domainclass);
			domainclass.RecordId=dataclass.RecordId;
			// Fields are created in the record's own partition and appended after RecordId is set,
			// so any fields the record already holds are kept.
			foreach(var nestedDataClass in dataclass.Fields)
			{
				var nestedclass=nestedDataClass.ToDomainClass(domainclass.Partition);
				domainclass.Fields.Add(nestedclass);
			}
		}
		
		public static Record ToDomainClass(this RecordData dataclass, Partition partition)
		{
    		Record domainClass=null;
			if(domainClass==null)
			{
				domainClass = new Record(partition);
				dataclass.ToDomainClass(domainClass);
			}
			return domainClass;
		}
		
		public static RecordData ToDataClass(this Record domainclass)
		{
    		RecordData dataClass=null;
			if(dataClass==null)
			{
				dataClass = new RecordData();
				domainclass.ToDataClass(dataClass);
			}
			return dataClass;
		}

        private static void AdditionalToDataClass(Record domainclass, RecordData dataclass)
        {
            dataclass.ModelVersion = domainclass.DatastructureModel.Version;
        }
    }
	#endregion
}
