/*
 * Reacts to each DataType deletion in the store by passing the store and the deleted type's name
 * to DataTypeConverter.RemoveDataType.
 */
using ValraLix.Flow.DataTypes;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.HardwareDescription
{
    [RuleOn(typeof(DataType), FireTime = TimeToFire.LocalCommit)]
    class DataTypeDeleteRule : DeleteRule
    {
        public override void ElementDeleted(ElementDeletedEventArgs e)
        {
            DataType dt = e.ModelElement as DataType;
            // Deletions whose element is not a DataType leave dt null and are skipped.
            if (dt != null)
                DataTypeConverter.RemoveDataType(e.ModelElement.Store, dt.Name);
        }
    }
}
