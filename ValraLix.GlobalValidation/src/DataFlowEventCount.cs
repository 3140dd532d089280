/*
 * Checks that no input event of the single hardware description has more subscribing dataflow
 * models than the event's multiplicity allows. Subscriptions are gathered from each dataflow's
 * trigger flow into a map from event Guid to file names. Each Guid is then looked up in the
 * hardware platforms, and any excess is reported as a project error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using ValraLix.Flow.Datastructures;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.DataFlow.Update;
using ValraLix.Flow.Datastructures.Data;

namespace ValraLix.GlobalValidation
{
  internal class DataFlowEventCount : GlobalValidationRule
  {
    public DataFlowEventCount(string projectFileName, GlobalValidationErrorListObserver errorListObserver)
      : base(projectFileName, errorListObserver)
    {
    }

    public override void Validate(
      Dictionary<string, HardwareDescriptionModel> hardwareInfos,
      Dictionary<string, DatastructureModel> datastructures,
      Dictionary<string, DataFlowModel> dataflows)
    {
      // Event multiplicities come from one hardware description only, so with zero or several
      // hardware models the rule does nothing.
      if (hardwareInfos.Count != 1)
        return;

      // Each subscribing element adds an entry, so a file with two InputEvent elements for the
      // same Guid is counted twice.
      Dictionary<Guid, List<string>> eventGuidToFile = new Dictionary<Guid, List<string>>();

      foreach (var kvp in dataflows)
      {
        var fileName = kvp.Key;
        var model = kvp.Value;
        var inputEvents = model.TriggerFlow.FlowElements.Where(x => x is InputEvent);
        foreach (var element in inputEvents)
        {
          InputEvent inputEvent = (InputEvent)element;
          if (!eventGuidToFile.ContainsKey(inputEvent.Guid))
            eventGuidToFile.Add(inputEvent.Guid, new List<string>());
          eventGuidToFile[inputEvent.Guid].Add(fileName);
        }
      }

      foreach (var kvp in eventGuidToFile)
      {
        var eventGuid = kvp.Key;
        // These defaults stay when no platform declares the Guid, so the count remains 1 and the
        // event is skipped below.
        int maxEventCount = 1;
        string eventName = "";
        foreach (var platform in hardwareInfos.First().Value.Platforms)
        {
          var evt = platform.Events.FirstOrDefault(e => e.Guid.Equals(eventGuid));
          if (evt != null)
          {
            maxEventCount = evt.Multiplicity;
            eventName = evt.Name;
            break;
          }
        }
        // Multiplicity 1 is not checked here: such an event gets one dispatcher in main.c that
        // calls every subscribing dataflow.
        if (maxEventCount == 1)
          continue;

        // Example: with multiplicity 2 and subscribers a.df, b.df and c.df, 3 > 2 gives one error
        // listing all three base file names.
        if (kvp.Value.Count() > maxEventCount)
        {
          var filenames = String.Join(", ", kvp.Value.Select(x => Path.GetFileName(x)).ToArray());
          LogProjectError("{0} Models are subscribing the Event '{1}' but only {2} are allowed: {3}.",
            kvp.Value.Count, eventName, maxEventCount, filenames);
        }
      }
    }
  }
}
