using System;
using System.Linq;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
namespace ValraLix.Flow.Datastructures.Data
{
/// <summary>
/// Transformation from domain object to a data object and back.
/// </summary>
	[CLSCompliant(true)]
	public static class RecordFieldLoader
	{
		/// <summary>
		/// Copies properties and relationships from a RecordFieldData object to a RecordField.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="domainclass">Destination domain class instance</param>
		/// <seealso cref="ToDataClass(RecordField)">RecordField.ToDataClass</seealso>
		public static void ToDomainClass(this RecordFieldData dataclass, global::ValraLix.Flow.Datastructures.RecordField domainclass)
		{
			// A record field adds nothing beyond the optional-field values, so this single call
			// copies everything.
			OptionalFieldLoader.ToDomainClass(dataclass, domainclass);
		}
		/// <summary>
		/// Copies properties and relationships from PartitionElement data object to a RecordField.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="partition">Destination partition</param>
		/// <seealso cref="ToDataClass(RecordField)">RecordField.ToDataClass</seealso>
		public static global::ValraLix.Flow.Datastructures.RecordField ToDomainClass(this RecordFieldData dataclass, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The instance starts as null, so the check always passes and a new RecordField is
			// always created in the partition.
			global::ValraLix.Flow.Datastructures.RecordField instance = null;
			if (instance == null)
			{
				instance = new global::ValraLix.Flow.Datastructures.RecordField(partition);
				// The values are copied after the element has been created in the target
				// partition.
				dataclass.ToDomainClass(instance);
			}
			return instance;
		}
		/// <summary>
		/// Transformation of the data graph for this data class into an instance of the domain class graph.
		/// </summary>
		/// <param name="domainclass">RecordField instance</param>
		/// <returns>New data object graph</returns>
		/// <seealso cref="ToDomainClass(RecordFieldData)">RecordFieldData.ToDomainClass</seealso>
		public static RecordFieldData ToDataClass(this global::ValraLix.Flow.Datastructures.RecordField domainclass)
		{
			// The null check always passes, so every call yields a new RecordFieldData.
			RecordFieldData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new RecordFieldData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
		#region Support
		/// <summary>
		/// Copies properties and relationships from a RecordField to a RecordFieldData object.
		/// </summary>
		/// <param name="domainclass">Source domain class instance</param>
		/// <param name="dataclass">Destination data object</param>
		/// <seealso cref="ToDomainClass(RecordFieldData)">RecordFieldData.ToDomainClass</seealso>
		public static void ToDataClass(this global::ValraLix.Flow.Datastructures.RecordField domainclass, RecordFieldData dataclass)
		{
			// All of a record field's data comes from the optional-field chain, which also copies
			// the base field values.
			OptionalFieldLoader.ToDataClass(domainclass, dataclass);
		}
		#endregion
	}
}
