/*
 * Converts a whole DatastructureModel to a DatastructureModelData tree and back. The copy methods
 * move Version, Description and Guid, then walk the five child collections in a fixed order
 * (Variables, OutputEvents, Functions, Records, Comments) and convert each child through its own
 * loader. The factory overloads create a fresh object and hand it to those copy methods, so the
 * same code fills both new and existing targets.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures.Data
{
	#region Class DatastructureModel: partner class to DatastructureModel that contains conversion methods.

	[CLSCompliant(true)]
	public static class DatastructureModelLoader
	{
		public static void ToDataClass(this DatastructureModel domainclass, DatastructureModelData dataclass)
		{
			dataclass.Version=domainclass.Version;
			dataclass.Description=domainclass.Description;
			dataclass.Guid=domainclass.Guid;
			// Children are appended to whatever the target collections already hold, so a second
			// call on the same data object adds every child again.
			foreach(var nestedclass in domainclass.Variables)
			{
				var nestedDataClass=nestedclass.ToDataClass();
				dataclass.Variables.Add(nestedDataClass);
			}
			foreach(var nestedclass in domainclass.OutputEvents)
			{
				var nestedDataClass=nestedclass.ToDataClass();
				dataclass.OutputEvents.Add(nestedDataClass);
			}
			foreach(var nestedclass in domainclass.Functions)
			{
				var nestedDataClass=nestedclass.ToDataClass();
				dataclass.Functions.Add(nestedDataClass);
			}
			foreach(var nestedclass in domainclass.Records)
			{
				var nestedDataClass=nestedclass.ToDataClass();
				dataclass.Records.Add(nestedDataClass);
			}
			foreach(var nestedclass in domainclass.Comments)
			{
				var nestedDataClass=nestedclass.ToDataClass();
				dataclass.Comments.Add(nestedDataClass);
			}
		}
		
		public static void ToDomainClass(this DatastructureModelData dataclass, DatastructureModel domainclass)
		{
			domainclass.Version=dataclass.Version;
			domainclass.Description=dataclass.Description;
			domainclass.Guid=dataclass.Guid;
			foreach(var nestedDataClass in dataclass.Variables)
			{
				// Each child is created in the model's own partition before it is added. The model
				// must therefore already sit in a partition where new elements can be created,
				// which in the modeling store means inside a transaction.
				var nestedclass=nestedDataClass.ToDomainClass(domainclass.Partition);
				domainclass.Variables.Add(nestedclass);
			}
			foreach(var nestedDataClass in dataclass.OutputEvents)
			{
				var nestedclass=nestedDataClass.ToDomainClass(domainclass.Partition);
				domainclass.OutputEvents.Add(nestedclass);
			}
			foreach(var nestedDataClass in dataclass.Functions)
			{
				var nestedclass=nestedDataClass.ToDomainClass(domainclass.Partition);
				domainclass.Functions.Add(nestedclass);
			}
			foreach(var nestedDataClass in dataclass.Records)
			{
				var nestedclass=nestedDataClass.ToDomainClass(domainclass.Partition);
				domainclass.Records.Add(nestedclass);
			}
			foreach(var nestedDataClass in dataclass.Comments)
			{
				var nestedclass=nestedDataClass.ToDomainClass(domainclass.Partition);
				domainclass.Comments.Add(nestedclass);
			}
		}
		
		public static DatastructureModel ToDomainClass(this DatastructureModelData dataclass, Partition partition)
		{
    		// The null test always succeeds, so every call creates a new DatastructureModel in the
    		// given partition and then fills it from the data.
    		DatastructureModel domainClass=null;
			if(domainClass==null)
			{
				domainClass = new DatastructureModel(partition);
				dataclass.ToDomainClass(domainClass);
			}
			return domainClass;
		}
		
		public static DatastructureModelData ToDataClass(this DatastructureModel domainclass)
		{
    		DatastructureModelData dataClass=null;
			if(dataClass==null)
			{
				dataClass = new DatastructureModelData();
				domainclass.ToDataClass(dataClass);
			}
			return dataClass;
		}
    }
	#endregion
}
