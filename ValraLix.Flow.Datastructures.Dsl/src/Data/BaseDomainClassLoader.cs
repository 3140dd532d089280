/*
 * Copies the shared Guid, Name and Description properties between a BaseDomainClass and its data
 * counterpart, and picks the concrete loader for an object typed only as the base by testing its
 * runtime type. The derived loaders call the copy methods here first, through casts, and then add
 * their own fields.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures.Data
{
	#region Class BaseDomainClass: partner class to BaseDomainClass that contains conversion methods.

	[CLSCompliant(true)]
	public static class BaseDomainClassLoader
	{
		/// <summary>
		/// Fills an existing data object instead of creating one, so derived loaders can reach it
		/// by casting both arguments to the base types.
		/// </summary>
		public static void ToDataClass(this BaseDomainClass domainclass, BaseDomainClassData dataclass)
		{
			dataclass.Guid=domainclass.Guid;
			dataclass.Name=domainclass.Name;
			dataclass.Description=domainclass.Description;
		}
		
		public static void ToDomainClass(this BaseDomainClassData dataclass, BaseDomainClass domainclass)
		{
			domainclass.Guid=dataclass.Guid;
			domainclass.Name=dataclass.Name;
			domainclass.Description=dataclass.Description;
		}
		
        /// <summary>
        /// disambiguation: class name may change.
        /// </summary>
		public static BaseDomainClass ToDomainClass(this BaseDomainClassData dataclass, Partition partition)
		{
            BaseDomainClass retVal = null;
			// Casting to the narrower type makes the call bind to that type's more specific
			// overload instead of this one, so it does not recurse. If none of the tests match,
			// null is returned.
			if(dataclass is ExternalVisibleDomainClassData)
            retVal = ((ExternalVisibleDomainClassData)dataclass).ToDomainClass(partition);
			if(dataclass is RecordData){retVal = ((RecordData)dataclass).ToDomainClass(partition);
}
			if(dataclass is FieldBaseData){retVal = ((FieldBaseData)dataclass).ToDomainClass(partition);
}
            return retVal;
		}

        /// <summary>
        /// disambiguation: class name may change.
        /// </summary>
		public static BaseDomainClassData ToDataClass(this BaseDomainClass domainclass)
		{
            BaseDomainClassData retVal = null;
			if(domainclass is ExternalVisibleDomainClass){retVal = ((ExternalVisibleDomainClass)domainclass).ToDataClass();
}
			if(domainclass is Record){retVal = ((Record)domainclass).ToDataClass();
}
			if(domainclass is FieldBase){retVal = ((FieldBase)domainclass).ToDataClass();
}
            return retVal;
		}

	}
	#endregion
}
