/*
 * Base for project-wide validation rules: each subclass receives every hardware description,
 * datastructure and dataflow model keyed by file name. It reports problems through a shared error
 * list observer.
 */
using System.Collections.Generic;

using ValraLix.Flow.Datastructures;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.DataFlow;

namespace ValraLix.GlobalValidation
{
  internal abstract class GlobalValidationRule
  {

    protected readonly string projectFileName;
    private readonly GlobalValidationErrorListObserver errorListObserver;

    public abstract void Validate(
      Dictionary<string, HardwareDescriptionModel> hardwareInfos,
      Dictionary<string, DatastructureModel> datastructures,
      Dictionary<string, DataFlowModel> dataflows);

    protected GlobalValidationRule(string projectFileName, GlobalValidationErrorListObserver errorListObserver)
    {
      this.projectFileName = projectFileName;
      this.errorListObserver = errorListObserver;
    }

    protected void LogError(string filename, string message, params object[] args)
    {
      // The message is a composite format string, so any literal braces in it must be doubled.
      string formatted = string.Format(message, args);
      errorListObserver.AddMessage(formatted, filename);
    }

    protected void LogProjectError(string message, params object[] args)
    {
      // Project errors are attributed to the project file rather than to a single model.
      LogError(projectFileName, message, args);
    }

  }
}
