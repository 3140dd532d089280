/*
 * Detects clashes across all datastructure models of a project: one name used for two elements of
 * the same kind, and one record id used by any two elements. BuildData walks every model's
 * partition and fills two maps. One groups names by exact element type, with the files that define
 * each name. The other maps record ids to the files and element names that use them. Validate then
 * reports each map entry holding more than one occurrence as a project error. Both maps are
 * rebuilt on every Validate call, so earlier runs leave nothing behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using ValraLix.Flow.Datastructures;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.DataFlow;

using Microsoft.VisualStudio.Modeling;
using Variable = ValraLix.Flow.Datastructures.Variable;
using Record = ValraLix.Flow.Datastructures.Record;
using OutputEvent = ValraLix.Flow.Datastructures.OutputEvent;

namespace ValraLix.GlobalValidation
{
  internal class DatastructuresUniqueness : GlobalValidationRule
  {
    /// <summary>
    /// Maps element type, then element name, to the files defining it; only the four types added in
    /// BuildData are keys.
    /// </summary>
    private Dictionary<Type, Dictionary<string, List<string>>> names;
    /// <summary>
    /// Maps a record id to every element using it; record ids share one space across all types and
    /// files.
    /// </summary>
    private Dictionary<int, List<ElementInFile>> recordIds;

    public DatastructuresUniqueness(string projectFileName, GlobalValidationErrorListObserver errorListObserver)
      : base(projectFileName, errorListObserver)
    {
    }

    public override void Validate(
      Dictionary<string, HardwareDescriptionModel> hardwareInfos,
      Dictionary<string, DatastructureModel> datastructures,
      Dictionary<string, DataFlowModel> dataflows)
    {
      BuildData(datastructures);

      foreach (KeyValuePair<Type, Dictionary<string, List<string>>> typeKvp in names)
      {
        Type type = typeKvp.Key;
        string typeCaption = type.Name;

        foreach (KeyValuePair<string, List<string>> nameKvp in typeKvp.Value)
        {
          string name = nameKvp.Key;
          List<string> ds = nameKvp.Value;
          if (ds.Count <= 1)
            continue;

          // Name clashes list the dictionary keys as given, whereas record id clashes below
          // shorten them to base file names.
          string fileNames = String.Join(", ", ds.ToArray());
          LogProjectError("More than one Datastructure Model defines a {0} named '{1}': {2}.", typeCaption, name, fileNames);
        }
      }

      foreach (KeyValuePair<int, List<ElementInFile>> kvp in recordIds)
      {
        int recordId = kvp.Key;

        if (kvp.Value.Count <= 1)
          continue;

        // Each entry reads like 'Speed' in a.ds, giving the element name first and then the base
        // file name.
        string formattedFileNames =
          String.Join(", ",
            kvp.Value.Select(a => String.Format("'{0}' in {1}", a.ElementName, Path.GetFileName(a.FileName))).ToArray());

        LogProjectError("More than one Datastructure Model defines an Element with the RecordId {0}: {1}.", recordId, formattedFileNames);
      }
    }

    private void BuildData(Dictionary<string, DatastructureModel> datastructures)
    {
      // Initialize data
      names = new Dictionary<Type, Dictionary<string, List<string>>>();
      names.Add(typeof(Variable), new Dictionary<string, List<string>>());
      names.Add(typeof(Function), new Dictionary<string, List<string>>());
      names.Add(typeof(Record), new Dictionary<string, List<string>>());
      names.Add(typeof(OutputEvent), new Dictionary<string, List<string>>());
      recordIds = new Dictionary<int, List<ElementInFile>>();

      foreach (var kvp in datastructures)
      {
        string fileName = kvp.Key;
        var model = kvp.Value;

        foreach (var element in model.Partition.ElementDirectory.AllElements.Where(x => x is ExternalVisibleDomainClass))
        {
          ExternalVisibleDomainClass evdc = (ExternalVisibleDomainClass)element;

          // Names are unique for each DomainClass in each partition.
          var type = evdc.GetType();
          string name = evdc.Name;
          // The indexer needs the element's runtime type to be exactly one of the four registered
          // keys; any other type, a subclass included, makes the lookup throw.
          Dictionary<string, List<string>> pDict = names[type];
          if (!pDict.ContainsKey(name))
            pDict.Add(name, new List<string>());
          pDict[name].Add(fileName);

          
          // External Record Ids are used globally,  all Ids must be unique.
          int evdcRecordId = evdc.InternalRecordId;
          if (!recordIds.ContainsKey(evdcRecordId))
            recordIds.Add(evdcRecordId, new List<ElementInFile>());
          recordIds[evdcRecordId].Add(new ElementInFile(fileName, name));
          // A function holds a second id for its return value, filed under the function's name, so
          // it takes two entries in recordIds.
          Function func = evdc as Function;
          if (func != null)
          {
            evdcRecordId = func.InternalRecordIdForReturn;
            if (!recordIds.ContainsKey(evdcRecordId))
              recordIds.Add(evdcRecordId, new List<ElementInFile>());
            recordIds[evdcRecordId].Add(new ElementInFile(fileName, name));
          }
        }

        // Records are filed under RecordId, whereas the elements above use InternalRecordId.
        foreach (var element in model.Partition.ElementDirectory.AllElements.Where(x => x is Record))
        {
          Record record = (Record)element;

          // Names are unique for each DomainClass in each partition.
          var type = record.GetType();
          string name = record.Name;
          Dictionary<string, List<string>> pDict = names[type];
          if (!pDict.ContainsKey(name))
            pDict.Add(name, new List<string>());
          pDict[name].Add(fileName);

          // External Record Ids are used globally,  all Ids must be unique.
          var recordId = record.RecordId;
          if (!recordIds.ContainsKey(recordId))
            recordIds.Add(recordId, new List<ElementInFile>());
          recordIds[recordId].Add(new ElementInFile(fileName, name));
        }
      }
    }

    /// <summary>
    /// Pairs a file path with an element name so that a record id clash can report both.
    /// </summary>
    private struct ElementInFile
    {
      public string FileName;
      public string ElementName;

      public ElementInFile(string fileName, string elementName)
      {
        this.FileName = fileName;
        this.ElementName = elementName;
      }
    }

  }
}
