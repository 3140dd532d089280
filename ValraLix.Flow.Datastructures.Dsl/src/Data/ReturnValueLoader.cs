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
	public static class ReturnValueLoader
	{
		/// <summary>
		/// Copies properties and relationships from a ReturnValueData object to a ReturnValue.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="domainclass">Destination domain class instance</param>
		/// <seealso cref="ToDataClass(ReturnValue)">ReturnValue.ToDataClass</seealso>
		public static void ToDomainClass(this ReturnValueData dataclass, global::ValraLix.Flow.Datastructures.ReturnValue domainclass)
		{
			// A return value adds no values of its own, so the optional-field copy covers all of
			// its data.
			OptionalFieldLoader.ToDomainClass(dataclass, domainclass);
		}
		/// <summary>
		/// Copies properties and relationships from PartitionElement data object to a ReturnValue.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="partition">Destination partition</param>
		/// <seealso cref="ToDataClass(ReturnValue)">ReturnValue.ToDataClass</seealso>
		public static global::ValraLix.Flow.Datastructures.ReturnValue ToDomainClass(this ReturnValueData dataclass, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The instance starts as null, so the check always passes and a new ReturnValue is
			// always created in the given partition.
			global::ValraLix.Flow.Datastructures.ReturnValue instance = null;
			if (instance == null)
			{
				instance = new global::ValraLix.Flow.Datastructures.ReturnValue(partition);
				// The values are copied onto the already constructed element, so it is a member of
				// the partition while its properties are set.
				dataclass.ToDomainClass(instance);
			}
			return instance;
		}
		/// <summary>
		/// Transformation of the data graph for this data class into an instance of the domain class graph.
		/// </summary>
		/// <param name="domainclass">ReturnValue instance</param>
		/// <returns>New data object graph</returns>
		/// <seealso cref="ToDomainClass(ReturnValueData)">ReturnValueData.ToDomainClass</seealso>
		public static ReturnValueData ToDataClass(this global::ValraLix.Flow.Datastructures.ReturnValue domainclass)
		{
			// The null check always passes, so each call produces a new ReturnValueData.
			ReturnValueData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new ReturnValueData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
		#region Support
		/// <summary>
		/// Copies properties and relationships from a ReturnValue to a ReturnValueData object.
		/// </summary>
		/// <param name="domainclass">Source domain class instance</param>
		/// <param name="dataclass">Destination data object</param>
		/// <seealso cref="ToDomainClass(ReturnValueData)">ReturnValueData.ToDomainClass</seealso>
		public static void ToDataClass(this global::ValraLix.Flow.Datastructures.ReturnValue domainclass, ReturnValueData dataclass)
		{
			// The optional-field copy also brings in the base field and base-class data through
			// its own chain of calls.
			OptionalFieldLoader.ToDataClass(domainclass, dataclass);
		}
		#endregion
	}
}
