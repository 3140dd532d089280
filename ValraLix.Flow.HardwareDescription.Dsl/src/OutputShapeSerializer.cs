/*
 * Provides the concrete serializer for output shapes, adding no behavior of its own beyond its
 * abstract base.
 */
namespace ValraLix.Flow.HardwareDescription
{
	#region Using directives

	using Microsoft.VisualStudio.Modeling;


	#endregion

	/// <summary>
	/// Customizations go here as overrides, since the base supplies the tag names, reading, writing
	/// and moniker handling.
	/// </summary>
	public class OutputShapeSerializer : OutputShapeSerializerBase
	{
		#region Construction

		/// <summary>
		/// OutputShapeSerializer constructor.
		/// </summary>
		public OutputShapeSerializer()
		{
		}

		#endregion
	}
}
