using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.HardwareDescription
{
	#region DataTypeAddRule class

	/// <summary>
	/// DataTypeAddRule Rule: Based on the AddRule class, the associated method ElementAdded
	/// executes changes after a data type is added to the source model.
	/// </summary>
	[RuleOn(typeof(DataType), FireTime = TimeToFire.LocalCommit)]
	internal class DataTypeAddRule : AddRule
	{
		/// <summary>
		/// Called after a DataType is added to the source model.
		/// </summary>
		/// <param name="e">Contains the element.</param>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			// Any other element type reaching this rule is ignored and nothing is registered.
			DataType dataType = e.ModelElement as DataType; 
			if (dataType != null) 
			{ 
				// Registration happens at local commit, so the converter sees the name and types
				// the element holds when the transaction commits.
				ValraLix.Flow.DataTypes.DataTypeConverter.AddDataType(
					e.ModelElement.Store, dataType.Name, dataType.CType, dataType.DslType);
			}
		}
	}

	#endregion
}
