/*
 * Reports dataflow models that are out of date with the current hardware description and
 * datastructures. The single hardware model and the merged contents of all datastructure models
 * are converted to data classes once. Each dataflow is then updated against them inside its own
 * transaction. Pending changes afterwards mean the dataflow differs from its base, which is
 * reported, and the transaction is rolled back so no model is altered.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Microsoft.VisualStudio.Modeling;

using ValraLix.Flow.Datastructures;
using ValraLix.Flow.Datastructures.Data;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.DataFlow.Update;
using VariableLoader = ValraLix.Flow.Datastructures.Data.VariableLoader;

namespace ValraLix.GlobalValidation
{
  internal class IntegrateBaseChanges : GlobalValidationRule
  {
    public IntegrateBaseChanges(string projectFileName, GlobalValidationErrorListObserver errorListObserver)
      : base(projectFileName, errorListObserver)
    {
    }

    public override void Validate(
      Dictionary<string, ValraLix.Flow.HardwareDescription.HardwareDescriptionModel> hardwareInfos,
      Dictionary<string, ValraLix.Flow.Datastructures.DatastructureModel> datastructures,
      Dictionary<string, ValraLix.Flow.DataFlow.DataFlowModel> dataflows)
    {

      if (hardwareInfos.Count != 1)
        return;

      HardwareDescriptionModelData hwdData = 
        HardwareDescriptionModelLoader.ToDataClass(hardwareInfos.First().Value);
      // Functions, records, output events and variables from every file are pooled into one set,
      // so the updater sees all files' elements together.
      DatastructureModelData datastructs = new DatastructureModelData();

      foreach (var datastruct in datastructures.Values)
      {
        datastruct.Functions.ForEach(f => datastructs.Functions.Add(FunctionLoader.ToDataClass(f)));
        datastruct.Records.ForEach(r => datastructs.Records.Add(RecordLoader.ToDataClass(r)));
        datastruct.OutputEvents.ForEach(o => datastructs.OutputEvents.Add(OutputEventLoader.ToDataClass(o)));
        datastruct.Variables.ForEach(v => datastructs.Variables.Add(VariableLoader.ToDataClass(v)));
      }

      foreach (var kvp in dataflows)
      {

        var fileName = kvp.Key;
        var dataflow = kvp.Value;

        var transaction = dataflow.Store.TransactionManager.BeginTransaction("Integrate Base Changes in Global Validation");

        try
        {
          var hwdUpdater = new HardwareUpdater();
          hwdUpdater.Update(dataflow, hwdData);

          var dsUpdater = new DatastructuresUpdater();
          dsUpdater.Update(dataflow, datastructs);

          // HasPendingChanges is the whole test; the updaters' edits serve only to detect a
          // difference.
          if (transaction.HasPendingChanges)
            LogProjectError("Changes detected in the Hardwaredescription or Datastructures used by '{0}'. Please open the file, review these changes and save it again.", Path.GetFileName(fileName));

          // Changes are not intended to be saved.
          transaction.Rollback();
        }
        finally
        {
          // Disposal runs even when an updater throws, so every transaction begun above is
          // disposed.
          if (transaction != null)
            transaction.Dispose();
        }
      }
    }
  }
}
