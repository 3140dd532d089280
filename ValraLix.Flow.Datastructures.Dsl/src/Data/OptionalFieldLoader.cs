using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Shell.Interop;
namespace ValraLix.Flow.Datastructures.Data
{
/// <summary>
/// Transformation from domain object to a data object and back.
/// </summary>
	[CLSCompliant(true)]
	public static class OptionalFieldLoader
	{
		/// <summary>
		/// Copies properties and relationships from a OptionalFieldData object to a OptionalField.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="domainclass">Destination domain class instance</param>
		/// <seealso cref="ToDataClass(OptionalField)">OptionalField.ToDataClass</seealso>
		public static void ToDomainClass(this OptionalFieldData dataclass, global::ValraLix.Flow.Datastructures.OptionalField domainclass)
		{
			// The field-level values are copied first, and the Optional flag and default value are
			// added on top.
			FieldBaseLoader.ToDomainClass(dataclass, domainclass);
			domainclass.Optional = dataclass.Optional;
			domainclass.DefaultValue = dataclass.DefaultValue;
		}
		/// <summary>
		/// Copies properties and relationships from PartitionElement data object to a OptionalField.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="partition">Destination partition</param>
		/// <seealso cref="ToDataClass(OptionalField)">OptionalField.ToDataClass</seealso>
		public static global::ValraLix.Flow.Datastructures.OptionalField ToDomainClass(this OptionalFieldData dataclass, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::ValraLix.Flow.Datastructures.OptionalField instance = null;
			// The checks are not exclusive, so the last matching type wins. If the data object is
			// none of the three types, the method returns null.
			if (dataclass is global::ValraLix.Flow.Datastructures.Data.ReturnValueData)
			{
				// This dispatches to the derived loader, which creates the concrete domain
				// element, so the abstract type is never instantiated here.
				instance = ((global::ValraLix.Flow.Datastructures.Data.ReturnValueData)dataclass).ToDomainClass(partition);
			}
			if (dataclass is global::ValraLix.Flow.Datastructures.Data.RecordFieldData)
			{
				instance = ((global::ValraLix.Flow.Datastructures.Data.RecordFieldData)dataclass).ToDomainClass(partition);
			}
			if (dataclass is global::ValraLix.Flow.Datastructures.Data.OutputEventFieldData)
			{
				instance = ((global::ValraLix.Flow.Datastructures.Data.OutputEventFieldData)dataclass).ToDomainClass(partition);
			}
			return instance;
		}
		/// <summary>
		/// Transformation of the data graph for this data class into an instance of the domain class graph.
		/// </summary>
		/// <param name="domainclass">OptionalField instance</param>
		/// <returns>New data object graph</returns>
		/// <seealso cref="ToDomainClass(OptionalFieldData)">OptionalFieldData.ToDomainClass</seealso>
		public static OptionalFieldData ToDataClass(this global::ValraLix.Flow.Datastructures.OptionalField domainclass)
		{
			// If the domain element is none of the listed subtypes, the method returns null.
			OptionalFieldData dataclass = null;
			// Each derived loader builds the full data object, including the base-class values, so
			// no further copying is needed here.
			if (domainclass is global::ValraLix.Flow.Datastructures.ReturnValue)
			{
				dataclass = ((global::ValraLix.Flow.Datastructures.ReturnValue)domainclass).ToDataClass();
			}
			if (domainclass is global::ValraLix.Flow.Datastructures.RecordField)
			{
				dataclass = ((global::ValraLix.Flow.Datastructures.RecordField)domainclass).ToDataClass();
			}
			if (domainclass is global::ValraLix.Flow.Datastructures.OutputEventField)
			{
				dataclass = ((global::ValraLix.Flow.Datastructures.OutputEventField)domainclass).ToDataClass();
			}
			return dataclass;
		}
		#region Support
		/// <summary>
		/// Copies properties and relationships from a OptionalField to a OptionalFieldData object.
		/// </summary>
		/// <param name="domainclass">Source domain class instance</param>
		/// <param name="dataclass">Destination data object</param>
		/// <seealso cref="ToDomainClass(OptionalFieldData)">OptionalFieldData.ToDomainClass</seealso>
		public static void ToDataClass(this global::ValraLix.Flow.Datastructures.OptionalField domainclass, OptionalFieldData dataclass)
		{
			// The base field data is written first; the Optional flag and default value are then
			// filled in for every optional-field subtype.
			FieldBaseLoader.ToDataClass(domainclass, dataclass);
			dataclass.Optional = domainclass.Optional;
			dataclass.DefaultValue = domainclass.DefaultValue;
		}
		#endregion
	}
}
