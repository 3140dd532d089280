/*
 * Converts between an Output domain element and its OutputData transfer object in both directions,
 * as extension methods. Each direction first converts the Port base members through the Port and
 * PortData conversions, then copies Call, then converts every field one at a time. Only the
 * domain-to-data direction also records the model version.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using ValraLix.Flow.HardwareDescription.Data;

namespace ValraLix.Flow.HardwareDescription.Data
{
	[CLSCompliant(true)]
	public static class OutputLoader
	{
		private static void AdditionalToDataClass(Output domainclass, OutputData dataclass)
		{
			// This reaches through the output's platform to the owning model, so the Output must
			// already belong to a platform that has a model.
			dataclass.ModelVersion = domainclass.Platform.HardwareDescriptionModel.Version;
		}

		public static void ToDataClass(this Output domainclass, OutputData dataclass)
		{
			PortLoader.ToDataClass((Port)domainclass, (PortData)dataclass);
			dataclass.Call = domainclass.Call;
			foreach (var item in domainclass.Fields)
			{
				var itemdata = item.ToDataClass();
				dataclass.Fields.Add(itemdata);
			}
			AdditionalToDataClass(domainclass, dataclass);
		}
		public static void ToDomainClass(this OutputData dataclass, Output domainclass)
		{
			((PortData)dataclass).ToDomainClass((Port)domainclass);
			domainclass.Call = dataclass.Call;
			foreach (var item in dataclass.Fields)
			{
				// Each field is created in the same partition as the output it is added to.
				OutputField itemdomain = item.ToDomainClass(domainclass.Partition);
				domainclass.Fields.Add(itemdomain);
			}
		}

		public static Output ToDomainClass(this OutputData dataclass, Partition partition)
		{
			Output result = null;
			if (result == null)
			{
				result = new Output(partition);
				dataclass.ToDomainClass(result);
			}
			return result;
		}

		public static OutputData ToDataClass(this Output domainclass)
		{
			OutputData result = null;
			if (result == null)
			{
				result = new OutputData();
				domainclass.ToDataClass(result);
			}
			return result;
		}
	}
}
