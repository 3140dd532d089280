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
	public static class OutputEventFieldLoader
	{
		/// <summary>
		/// Copies properties and relationships from a OutputEventFieldData object to a OutputEventField.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="domainclass">Destination domain class instance</param>
		/// <seealso cref="ToDataClass(OutputEventField)">OutputEventField.ToDataClass</seealso>
		public static void ToDomainClass(this OutputEventFieldData dataclass, global::ValraLix.Flow.Datastructures.OutputEventField domainclass)
		{
			// An output event field adds nothing beyond the optional-field values, so this single
			// call copies everything.
			OptionalFieldLoader.ToDomainClass(dataclass, domainclass);
		}
		/// <summary>
		/// Copies properties and relationships from PartitionElement data object to a OutputEventField.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="partition">Destination partition</param>
		/// <seealso cref="ToDataClass(OutputEventField)">OutputEventField.ToDataClass</seealso>
		public static global::ValraLix.Flow.Datastructures.OutputEventField ToDomainClass(this OutputEventFieldData dataclass, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The instance starts as null, so the check always passes and a new OutputEventField
			// is always created in the partition.
			global::ValraLix.Flow.Datastructures.OutputEventField instance = null;
			if (instance == null)
			{
				instance = new global::ValraLix.Flow.Datastructures.OutputEventField(partition);
				// Copying happens after construction, so the element is already part of the
				// partition while its values are set.
				dataclass.ToDomainClass(instance);
			}
			return instance;
		}
		/// <summary>
		/// Transformation of the data graph for this data class into an instance of the domain class graph.
		/// </summary>
		/// <param name="domainclass">OutputEventField instance</param>
		/// <returns>New data object graph</returns>
		/// <seealso cref="ToDomainClass(OutputEventFieldData)">OutputEventFieldData.ToDomainClass</seealso>
		public static OutputEventFieldData ToDataClass(this global::ValraLix.Flow.Datastructures.OutputEventField domainclass)
		{
			// The null check always passes, so each call returns a new OutputEventFieldData.
			OutputEventFieldData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new OutputEventFieldData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
		#region Support
		/// <summary>
		/// Copies properties and relationships from a OutputEventField to a OutputEventFieldData object.
		/// </summary>
		/// <param name="domainclass">Source domain class instance</param>
		/// <param name="dataclass">Destination data object</param>
		/// <seealso cref="ToDomainClass(OutputEventFieldData)">OutputEventFieldData.ToDomainClass</seealso>
		public static void ToDataClass(this global::ValraLix.Flow.Datastructures.OutputEventField domainclass, OutputEventFieldData dataclass)
		{
			// The optional-field chain copies the optional, default, type, length and base-class
			// values.
			OptionalFieldLoader.ToDataClass(domainclass, dataclass);
		}
		#endregion
	}
}
