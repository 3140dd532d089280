using System;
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
	public static class FieldBaseLoader
	{
		/// <summary>
		/// Copies properties and relationships from a FieldBaseData object to a FieldBase.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="domainclass">Destination domain class instance</param>
		/// <seealso cref="ToDataClass(FieldBase)">FieldBase.ToDataClass</seealso>
		public static void ToDomainClass(this FieldBaseData dataclass, global::ValraLix.Flow.Datastructures.FieldBase domainclass)
		{
			// The base-class values are copied before the field type and string length.
			BaseDomainClassLoader.ToDomainClass(dataclass, domainclass);
			domainclass.Type = dataclass.Type;
			// The string length is copied as it is, whatever the field type.
			domainclass.StringLength = dataclass.StringLength;
		}
		/// <summary>
		/// Copies properties and relationships from PartitionElement data object to a FieldBase.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="partition">Destination partition</param>
		/// <seealso cref="ToDataClass(FieldBase)">FieldBase.ToDataClass</seealso>
		public static global::ValraLix.Flow.Datastructures.FieldBase ToDomainClass(this FieldBaseData dataclass, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::ValraLix.Flow.Datastructures.FieldBase instance = null;
			// The checks are not exclusive, so a later match overwrites an earlier one. If the
			// data object matches neither type, the method returns null.
			if (dataclass is global::ValraLix.Flow.Datastructures.Data.OptionalFieldData)
			{
				// The optional-field loader dispatches on to the concrete subtype in turn, so this
				// step goes through two levels.
				instance = ((global::ValraLix.Flow.Datastructures.Data.OptionalFieldData)dataclass).ToDomainClass(partition);
			}
			if (dataclass is global::ValraLix.Flow.Datastructures.Data.ParameterData)
			{
				instance = ((global::ValraLix.Flow.Datastructures.Data.ParameterData)dataclass).ToDomainClass(partition);
			}
			return instance;
		}
		/// <summary>
		/// Transformation of the data graph for this data class into an instance of the domain class graph.
		/// </summary>
		/// <param name="domainclass">FieldBase instance</param>
		/// <returns>New data object graph</returns>
		/// <seealso cref="ToDomainClass(FieldBaseData)">FieldBaseData.ToDomainClass</seealso>
		public static FieldBaseData ToDataClass(this global::ValraLix.Flow.Datastructures.FieldBase domainclass)
		{
			FieldBaseData dataclass = null;
			// If the element is neither an optional field nor a parameter, the method returns
			// null.
			if (domainclass is global::ValraLix.Flow.Datastructures.OptionalField)
			{
				dataclass = ((global::ValraLix.Flow.Datastructures.OptionalField)domainclass).ToDataClass();
			}
			if (domainclass is global::ValraLix.Flow.Datastructures.Parameter)
			{
				dataclass = ((global::ValraLix.Flow.Datastructures.Parameter)domainclass).ToDataClass();
			}
			return dataclass;
		}
		#region Support
		/// <summary>
		/// Copies properties and relationships from a FieldBase to a FieldBaseData object.
		/// </summary>
		/// <param name="domainclass">Source domain class instance</param>
		/// <param name="dataclass">Destination data object</param>
		/// <seealso cref="ToDomainClass(FieldBaseData)">FieldBaseData.ToDomainClass</seealso>
		public static void ToDataClass(this global::ValraLix.Flow.Datastructures.FieldBase domainclass, FieldBaseData dataclass)
		{
			// The base-class data goes first so that the type and length are layered on top of it.
			BaseDomainClassLoader.ToDataClass(domainclass, dataclass);
			dataclass.Type = domainclass.Type;
			dataclass.StringLength = domainclass.StringLength;
		}
		#endregion
	}
}
