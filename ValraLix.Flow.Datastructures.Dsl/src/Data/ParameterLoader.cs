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
	public static class ParameterLoader
	{
		/// <summary>
		/// Copies properties and relationships from a ParameterData object to a Parameter.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="domainclass">Destination domain class instance</param>
		/// <seealso cref="ToDataClass(Parameter)">Parameter.ToDataClass</seealso>
		public static void ToDomainClass(this ParameterData dataclass, global::ValraLix.Flow.Datastructures.Parameter domainclass)
		{
			// A parameter carries only the shared field values, so copying the base class covers
			// all of its data.
			FieldBaseLoader.ToDomainClass(dataclass, domainclass);
		}
		/// <summary>
		/// Copies properties and relationships from PartitionElement data object to a Parameter.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="partition">Destination partition</param>
		/// <seealso cref="ToDataClass(Parameter)">Parameter.ToDataClass</seealso>
		public static global::ValraLix.Flow.Datastructures.Parameter ToDomainClass(this ParameterData dataclass, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The instance starts as null, so the check always passes and a new Parameter is
			// always created in the partition.
			global::ValraLix.Flow.Datastructures.Parameter instance = null;
			if (instance == null)
			{
				instance = new global::ValraLix.Flow.Datastructures.Parameter(partition);
				// Values are copied after construction, so the element already exists in the store
				// when its properties are set.
				dataclass.ToDomainClass(instance);
			}
			return instance;
		}
		/// <summary>
		/// Transformation of the data graph for this data class into an instance of the domain class graph.
		/// </summary>
		/// <param name="domainclass">Parameter instance</param>
		/// <returns>New data object graph</returns>
		/// <seealso cref="ToDomainClass(ParameterData)">ParameterData.ToDomainClass</seealso>
		public static ParameterData ToDataClass(this global::ValraLix.Flow.Datastructures.Parameter domainclass)
		{
			// The null check always passes, so every call returns a new ParameterData.
			ParameterData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new ParameterData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
		#region Support
		/// <summary>
		/// Copies properties and relationships from a Parameter to a ParameterData object.
		/// </summary>
		/// <param name="domainclass">Source domain class instance</param>
		/// <param name="dataclass">Destination data object</param>
		/// <seealso cref="ToDomainClass(ParameterData)">ParameterData.ToDomainClass</seealso>
		public static void ToDataClass(this global::ValraLix.Flow.Datastructures.Parameter domainclass, ParameterData dataclass)
		{
			// Parameters add no values of their own beyond the base field, so only the shared
			// field data is copied.
			FieldBaseLoader.ToDataClass(domainclass, dataclass);
		}
		#endregion
	}
}
