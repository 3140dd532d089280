using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// A single serializer class that implements all of the logic to 
	/// Load and Save models in the DataFlowDomainModel domain model in an optimized fashion.
	/// This class can deal with only one model at a time.
	/// </summary>
	[DomainModelSerializer(typeof(DataFlowDomainModel), "http://schemas.microsoft.com/dsltools/DataFlow", "dataflow")]
	[Export(typeof(Microsoft.VisualStudio.Modeling.IDomainModelSerializer))]
	public class DataFlowDomainModelSerializer : DataFlowDomainModelSerializerBase
	{
	}
}
