/*
 * Handles the layer between the base class and the externally visible element types. It copies
 * ExternalVisible and InternalRecordId on top of the base fields, and routes an object typed as
 * this layer to the Variable, OutputEvent or Function loader.
 */
using System;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures.Data
{
	#region Class ExternalVisibleDomainClass: partner class to ExternalVisibleDomainClass that contains conversion methods.

	[CLSCompliant(true)]
	public static class ExternalVisibleDomainClassLoader
	{
		/// <summary>
		/// The casts select the BaseDomainClassLoader overload, so the shared fields are written
		/// before the two fields of this layer.
		/// </summary>
		public static void ToDataClass(this ExternalVisibleDomainClass domainclass, ExternalVisibleDomainClassData dataclass)
		{
			((BaseDomainClass)domainclass).ToDataClass((BaseDomainClassData) dataclass);
			dataclass.ExternalVisible=domainclass.ExternalVisible;
			dataclass.InternalRecordId=domainclass.InternalRecordId;
		}
		
		public static void ToDomainClass(this ExternalVisibleDomainClassData dataclass, ExternalVisibleDomainClass domainclass)
		{
			((BaseDomainClassData)dataclass).ToDomainClass((BaseDomainClass)domainclass);
			domainclass.ExternalVisible=dataclass.ExternalVisible;
			domainclass.InternalRecordId=dataclass.InternalRecordId;
		}
		
        /// <summary>
        /// disambiguation: class name may change.
        /// </summary>
		public static ExternalVisibleDomainClass ToDomainClass(this ExternalVisibleDomainClassData dataclass, Partition partition)
		{
            ExternalVisibleDomainClass retVal = null;
			// The tests run one after another without else, and each cast binds to the concrete
			// loader's overload. An object of none of the three types gives null.
			if(dataclass is VariableData)	retVal = ((VariableData)dataclass).ToDomainClass(partition);
			if(dataclass is OutputEventData)	retVal = ((OutputEventData)dataclass).ToDomainClass(partition);
			if(dataclass is FunctionData)	retVal = ((FunctionData)dataclass).ToDomainClass(partition);
			return retVal;
		}

        /// <summary>
        /// disambiguation: class name may change.
        /// </summary>
		public static ExternalVisibleDomainClassData ToDataClass(this ExternalVisibleDomainClass domainclass)
		{
            ExternalVisibleDomainClassData retVal = null;
			if(domainclass is Variable)	retVal = ((Variable)domainclass).ToDataClass();
			if(domainclass is OutputEvent)	retVal = ((OutputEvent)domainclass).ToDataClass();
			if(domainclass is Function)	retVal = ((Function)domainclass).ToDataClass();
			return retVal;
		}

	}
	#endregion
}
