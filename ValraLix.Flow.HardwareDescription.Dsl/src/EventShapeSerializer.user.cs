/*
 * Adds nothing to EventShapeSerializerBase, so its reading and writing logic applies unchanged.
 */
namespace ValraLix.Flow.HardwareDescription
{
	public class EventShapeSerializer : ValraLix.Flow.HardwareDescription.EventShapeSerializerBase
	{
	}
}
