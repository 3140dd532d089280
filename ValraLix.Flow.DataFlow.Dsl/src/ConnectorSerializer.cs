/*
 * Concrete connector serializer that takes all its behavior from ConnectorSerializerBase.
 */
namespace ValraLix.Flow.DataFlow
{
	public class ConnectorSerializer : ConnectorSerializerBase
	{
		public ConnectorSerializer() : base()
		{
		}
	}
}
