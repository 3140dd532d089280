using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Allows customization of model serialization code.
	/// </summary>
	public class FormulaShapeSerializer : FormulaShapeSerializerBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public FormulaShapeSerializer()
		{
		}
	}
}
