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
	public static class FunctionLoader
	{
		/// <summary>
		/// Copies properties and relationships from a FunctionData object to a Function.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="domainclass">Destination domain class instance</param>
		/// <seealso cref="ToDataClass(Function)">Function.ToDataClass</seealso>
		public static void ToDomainClass(this FunctionData dataclass, global::ValraLix.Flow.Datastructures.Function domainclass)
		{
			// The base-class loader runs first so the shared visible-element properties are in
			// place before the function's own values and children are copied.
			ExternalVisibleDomainClassLoader.ToDomainClass(dataclass, domainclass);
			// The return value's record number travels separately from the function's own record
			// number, so both survive the round trip.
			domainclass.InternalRecordIdForReturn = dataclass.InternalRecordIdForReturn;
			foreach (var loadparameter in dataclass.Parameters)
			{
				// Each parameter is created in the same partition as the function, so the link
				// added next joins elements of one store.
				var domainparameter = loadparameter.ToDomainClass(domainclass.Partition);
				domainclass.Parameters.Add(domainparameter);
			}
			// Return values are copied in the order they arrive, after all parameters; the
			// resulting order of the collections follows the data object.
			foreach (var loadreturnValue in dataclass.ReturnValues)
			{
				var domainreturnValue = loadreturnValue.ToDomainClass(domainclass.Partition);
				domainclass.ReturnValues.Add(domainreturnValue);
			}
		}
		/// <summary>
		/// Copies properties and relationships from PartitionElement data object to a Function.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="partition">Destination partition</param>
		/// <seealso cref="ToDataClass(Function)">Function.ToDataClass</seealso>
		public static global::ValraLix.Flow.Datastructures.Function ToDomainClass(this FunctionData dataclass, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The instance starts as null, so the check below always succeeds and a new Function
			// is always created.
			global::ValraLix.Flow.Datastructures.Function instance = null;
			if (instance == null)
			{
				instance = new global::ValraLix.Flow.Datastructures.Function(partition);
				// Copying runs after construction, so the new element already belongs to the
				// partition when its children are linked to it.
				dataclass.ToDomainClass(instance);
			}
			return instance;
		}
		/// <summary>
		/// Transformation of the data graph for this data class into an instance of the domain class graph.
		/// </summary>
		/// <param name="domainclass">Function instance</param>
		/// <returns>New data object graph</returns>
		/// <seealso cref="ToDomainClass(FunctionData)">FunctionData.ToDomainClass</seealso>
		public static FunctionData ToDataClass(this global::ValraLix.Flow.Datastructures.Function domainclass)
		{
			// The null check always passes, so every call builds a fresh FunctionData graph.
			FunctionData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new FunctionData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
		#region Support
		/// <summary>
		/// Copies properties and relationships from a Function to a FunctionData object.
		/// </summary>
		/// <param name="domainclass">Source domain class instance</param>
		/// <param name="dataclass">Destination data object</param>
		/// <seealso cref="ToDomainClass(FunctionData)">FunctionData.ToDomainClass</seealso>
		public static void ToDataClass(this global::ValraLix.Flow.Datastructures.Function domainclass, FunctionData dataclass)
		{
			// Shared visible-element values are written first; the function-specific values and
			// collections follow.
			ExternalVisibleDomainClassLoader.ToDataClass(domainclass, dataclass);
			dataclass.InternalRecordIdForReturn = domainclass.InternalRecordIdForReturn;
			foreach (var domainparameter in domainclass.Parameters)
			{
				var loadparameter = domainparameter.ToDataClass();
				dataclass.Parameters.Add(loadparameter);
			}
			foreach (var domainreturnValue in domainclass.ReturnValues)
			{
				var loadreturnValue = domainreturnValue.ToDataClass();
				dataclass.ReturnValues.Add(loadreturnValue);
			}
			// This runs last so the model version is stamped once all the other data has been
			// copied.
			AdditionalToDataClass(domainclass, dataclass);
		}
		/// <summary>
		/// Copies the version of the owning model into the data object.
		/// </summary>
		private static void AdditionalToDataClass(global::ValraLix.Flow.Datastructures.Function domainclass, FunctionData dataclass)
		{
			// This reads through the function's owning model, so it needs a function that is
			// already attached to a DatastructureModel.
			dataclass.ModelVersion = domainclass.DatastructureModel.Version;
		}
		#endregion
	}
}
