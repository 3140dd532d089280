/*
 * Makes the abstract OutputShape XML serializer instantiable, adding no behavior of its own.
 */
namespace ValraLix.Flow.DataFlow
{
	public partial class OutputShapeSerializer : OutputShapeSerializerBase
	{
		public OutputShapeSerializer()
		{
		}
	}
}
