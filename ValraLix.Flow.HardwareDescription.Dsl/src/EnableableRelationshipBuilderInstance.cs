/*
 * Builds EnableableRelationship links for compartment-mapped shapes, where each end is either a
 * whole element or a single field entry. Each end's field is stored as a guid, and Guid.Empty
 * stands for the whole element. The IsEntryConnection methods compare against the same guids to
 * match a compartment row to a link. When a link is created from an enabled end, the target end is
 * switched off.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ValraLix.Dsl.CompartmentMapping;

namespace ValraLix.Flow.HardwareDescription
{
  public class EnableableRelationshipBuilderInstance : CompartmentMappingBuilderBase<EnableableShapeMappedDomainClass, ModelElement, EnableableRelationship, EnableableShapeMappedDomainClass, ModelElement>
  {
    internal EnableableRelationshipBuilderInstance()
      : base(true, true, false, false)
    {

    }

    protected override ReadOnlyCollection<EnableableRelationship> GetLinks(EnableableShapeMappedDomainClass source, EnableableShapeMappedDomainClass target)
    {
      return EnableableRelationship.GetLinks(source, target);
    }

    protected override ElementLink CreateElementLink(EnableableShapeMappedDomainClass source, SelectedCompartmentPartType sourcePartType, ModelElement sourceEntry,
        EnableableShapeMappedDomainClass target, SelectedCompartmentPartType targetPartType, ModelElement targetEntry)
    {
      var link = new EnableableRelationship(source, target);

      // Element and Shape selections store Guid.Empty. Any other part type except Entry leaves
      // SourceEntry unassigned.
      if (sourcePartType == SelectedCompartmentPartType.Element || sourcePartType == SelectedCompartmentPartType.Shape)
        link.SourceEntry = Guid.Empty;
      else if (sourcePartType == SelectedCompartmentPartType.Entry)
        link.SourceEntry = GetFieldGuid(sourceEntry);

      if (targetPartType == SelectedCompartmentPartType.Element || targetPartType == SelectedCompartmentPartType.Shape)
        link.TargetEntry = Guid.Empty;
      else if (targetPartType == SelectedCompartmentPartType.Entry)
        link.TargetEntry = GetFieldGuid(targetEntry);


      // Automatically disable target when source is enabled: both ends must not be enabled
      bool disableSource = false;
      // For a whole-element end, the Enabled flag is read from the element. Otherwise it is read
      // from the entry, and only if that entry is an EnableableFieldBase. Other entries leave
      // disableSource false.
      if (sourcePartType == SelectedCompartmentPartType.Shape || sourcePartType == SelectedCompartmentPartType.Element)
        disableSource = source.Enabled;
      else
      {
        EnableableFieldBase fld = sourceEntry as EnableableFieldBase;
        if (fld != null)
          disableSource = fld.Enabled;
      }

      if (disableSource)
      {
        // The target is disabled at the same granularity as its selected end, either the whole
        // element or just the field.
        if (targetPartType == SelectedCompartmentPartType.Shape || targetPartType == SelectedCompartmentPartType.Element)
          target.Enabled = false;
        else
        {
          EnableableFieldBase fld = targetEntry as EnableableFieldBase;
          if (fld != null)
            fld.Enabled = false;
        }
      }

      return link;
    }

    /// <summary>
    /// A null entry matches only links whose end covers the whole element. An entry whose type
    /// GetFieldGuid does not know also yields Guid.Empty, so it matches those same links.
    /// </summary>
    public override bool IsEntryConnectionSource(ModelElement entry, EnableableRelationship connection)
    {
      if (entry == null)
        return connection.SourceEntry == Guid.Empty;
      else
        return connection.SourceEntry == GetFieldGuid(entry);
    }

    public override bool IsEntryConnectionTarget(ModelElement entry, EnableableRelationship connection)
    {
      if (entry == null)
        return connection.TargetEntry == Guid.Empty;
      else
        return connection.TargetEntry == GetFieldGuid(entry);
    }

    /// <summary>
    /// Variables are accepted for any part type. Other classes accept a Shape selection, or an
    /// Entry only when it is an InputField or OutputField. An Element selection is rejected.
    /// </summary>
    protected override bool CanAcceptAsCompartmentSource(EnableableShapeMappedDomainClass candidate, SelectedCompartmentPartType partType, ModelElement candidateEntry)
    {
      // Variables are not supported by builders shape property -> always use inputs and outputs as source
      if (candidate is Variable)
        return true;

      if (partType == SelectedCompartmentPartType.Shape)
        return true;

      if (partType == SelectedCompartmentPartType.Entry)
        return candidateEntry is InputField || candidateEntry is OutputField;

      return false;
    }

    /// <summary>
    /// Both ends use the same rule, so a link accepted in one direction is also accepted in the
    /// other.
    /// </summary>
    protected override bool CanAcceptAsCompartmentTarget(EnableableShapeMappedDomainClass candidate, SelectedCompartmentPartType partType, ModelElement candidateEntry)
    {
      return CanAcceptAsCompartmentSource(candidate, partType, candidateEntry);
    }

    /// <summary>
    /// A null field fails every type test and yields Guid.Empty.
    /// </summary>
    private Guid GetFieldGuid(ModelElement field)
    {
      if (field is InputField)
        return (field as InputField).Guid;
      else if (field is OutputField)
        return (field as OutputField).Guid;
      else if (field is EventField)
        return (field as EventField).Guid;
      else
        return Guid.Empty;
    }

  }
}
