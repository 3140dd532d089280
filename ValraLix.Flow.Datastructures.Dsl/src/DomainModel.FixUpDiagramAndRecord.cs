#pragma warning disable 1591
namespace ValraLix.Flow.Datastructures
{

	#region OutputEventHasFields domain class

	/// <summary>
	/// Implements OutputEventHasFields domain class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("237a4f3e-3802-4004-8a07-ba470b24f1e3")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding=true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"ValraLix.Flow.Datastructures.OutputEventHasFields.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), @"ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx" )]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"ValraLix.Flow.Datastructures.OutputEventHasFields.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), @"ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx" )]
	public class OutputEventHasFields : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructors and domain class factory methods

		/// <summary>
		/// Initializes a new instance of the OutputEventHasFields relationship.
		/// </summary>
		/// <param name="source">source role instance.</param>
		/// <param name="target">target role instance.</param>
	  	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OutputEventHasFields(global::ValraLix.Flow.Datastructures.OutputEvent source, global::ValraLix.Flow.Datastructures.OutputEventField target)
			: this((source != null) ? source.Partition : null, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(OutputEventDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(OutputEventFieldDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the OutputEventHasFields relationship.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public OutputEventHasFields(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the OutputEventHasFields relationship.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the instance has been initialized.</param>
		public OutputEventHasFields(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of the OutputEventHasFields relationship.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public OutputEventHasFields(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the OutputEventHasFields relationship.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the instance has been initialized.</param>
		public OutputEventHasFields(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}


		/// <summary>
		/// Get method for the 'OutputEvent' role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Fields", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.OutputEventHasFields/OutputEvent.PropertyDisplayName", PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("96678b7e-2174-43e3-8831-4808d7e0ee4b")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"ValraLix.Flow.Datastructures.OutputEventHasFields/OutputEvent.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), @"ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"ValraLix.Flow.Datastructures.OutputEventHasFields/OutputEvent.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), @"ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.OutputEvent OutputEvent
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Casts the role player found through the store to OutputEvent.
				return (global::ValraLix.Flow.Datastructures.OutputEvent) Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, OutputEventDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, OutputEventDomainRoleId, value);
			}
		}
		/// <summary>
		/// Convenience method to get the 'Fields' role for a OutputEvent instance.
		/// </summary>
		/// <param name="element"><see cref="global::ValraLix.Flow.Datastructures.OutputEvent"/> instance from which to navigate.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="Generated code.")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.OutputEventField> GetFields(global::ValraLix.Flow.Datastructures.OutputEvent element)
		{
			// The returned collection is live: adding to it creates an embedding link, and
			// removing from it deletes the link.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.OutputEventField>, global::ValraLix.Flow.Datastructures.OutputEventField>(element, OutputEventDomainRoleId);
		}
		/// <summary>
		/// Convenience method to get 'OutputEventHasFields' links for a 'Fields' role.
		/// </summary>
		/// <param name="outputEventInstance"><see cref="global::ValraLix.Flow.Datastructures.OutputEvent"/> instance from which to navigate.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="Generated code.")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.OutputEventHasFields> GetLinksToFields(global::ValraLix.Flow.Datastructures.OutputEvent outputEventInstance)
		{
			// Returns the event's links in the same order as its Fields collection.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.OutputEventHasFields>(outputEventInstance, OutputEventDomainRoleId);
		}
		/// <summary>
		/// Get method for the 'OutputEventField' role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="OutputEvent", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.OutputEventHasFields/OutputEventField.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("010ecd59-4ee1-4889-9308-0c98fc4da88b")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"ValraLix.Flow.Datastructures.OutputEventHasFields/OutputEventField.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), @"ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"ValraLix.Flow.Datastructures.OutputEventHasFields/OutputEventField.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), @"ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.OutputEventField OutputEventField
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::ValraLix.Flow.Datastructures.OutputEventField) Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, OutputEventFieldDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, OutputEventFieldDomainRoleId, value);
			}
		}
		/// <summary>
		/// Accessor method for the 'OutputEvent' role.
		/// </summary>
		/// <param name="element"><see cref="global::ValraLix.Flow.Datastructures.OutputEventField"/> instance from which to navigate.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="Generated code.")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.OutputEvent GetOutputEvent(global::ValraLix.Flow.Datastructures.OutputEventField element)
		{
			// Returns null when the field has no owning event or its owner is not an OutputEvent.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, OutputEventFieldDomainRoleId) as global::ValraLix.Flow.Datastructures.OutputEvent;
		}
		/// <summary>
		/// Set method for the OutputEvent role.
		/// </summary>
		/// <param name="element"><see cref="global::ValraLix.Flow.Datastructures.OutputEventField"/> instance from which to navigate.</param>
		/// <param name="newOutputEvent">New <see cref="global::ValraLix.Flow.Datastructures.OutputEvent"/> instance to attach.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="Generated code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="Generated code.")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetOutputEvent(global::ValraLix.Flow.Datastructures.OutputEventField element, global::ValraLix.Flow.Datastructures.OutputEvent newOutputEvent)
		{
			// Replaces any existing owner, because a field has exactly one OutputEvent.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, OutputEventFieldDomainRoleId, newOutputEvent);
		}
		/// <summary>
		/// Convenience method to get the 'OutputEventHasFields' link for a 'OutputEventField' role.
		/// </summary>
		/// <param name="outputEventFieldInstance"><see cref="global::ValraLix.Flow.Datastructures.OutputEventField"/> instance from which to navigate.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="Generated code.")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.OutputEventHasFields GetLinkToOutputEvent(global::ValraLix.Flow.Datastructures.OutputEventField outputEventFieldInstance)
		{
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.OutputEventHasFields> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.OutputEventHasFields>(outputEventFieldInstance, OutputEventFieldDomainRoleId);
			// A field may belong to at most one OutputEvent, so more than one link means the model
			// is corrupt. Release builds skip this check and return the first link.
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of OutputEventField not obeyed.");
			return links.Count == 0 ? null : links[0];
		}
		/// <summary>
		/// Convenience method to get a list of <see cref="global::ValraLix.Flow.Datastructures.OutputEventHasFields"/> links.
		/// </summary>
		/// <param name="source">The element reference by the source role.</param>
		/// <param name="target">The element reference by the target role.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="Generated code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="Generated code.")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.OutputEventHasFields> GetLinks(global::ValraLix.Flow.Datastructures.OutputEvent source, global::ValraLix.Flow.Datastructures.OutputEventField target)
		{
			System.Collections.Generic.List<global::ValraLix.Flow.Datastructures.OutputEventHasFields> returnValue = new System.Collections.Generic.List<global::ValraLix.Flow.Datastructures.OutputEventHasFields>();
			System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.OutputEventHasFields> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.OutputEventHasFields>(source, OutputEventDomainRoleId);
			foreach (global::ValraLix.Flow.Datastructures.OutputEventHasFields link in links)
			{
				// Every link is compared against target, so a null target throws
				// NullReferenceException as soon as source has any link.
				if (target.Equals(link.OutputEventField))
				{
					returnValue.Add(link);
				}
			}
			// Returns an empty read-only list when source has no links to target.
			return returnValue.AsReadOnly();
		}
		/// <summary>
		/// Convenience method to get a <see cref="global::ValraLix.Flow.Datastructures.OutputEventHasFields"/> link.
		/// </summary>
		/// <param name="source">The element reference by the source role.</param>
		/// <param name="target">The element reference by the target role.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="Generated code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="Generated code.")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.OutputEventHasFields GetLink(global::ValraLix.Flow.Datastructures.OutputEvent source, global::ValraLix.Flow.Datastructures.OutputEventField target)
		{
			System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.OutputEventHasFields> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.OutputEventHasFields>(source, OutputEventDomainRoleId);
			foreach (global::ValraLix.Flow.Datastructures.OutputEventHasFields link in links)
			{
				// Returns the first matching link, or null when none matches.
				if (target.Equals(link.OutputEventField))
				{
					return link;
				}
			}
			return null;
		}
		#endregion
		#region Static fields and constants

		/// <summary>
		/// ClassId associated with the relationship.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x237a4f3e, 0x3802, 0x4004, 0x8a, 0x07, 0xba, 0x47, 0x0b, 0x24, 0xf1, 0xe3);

		/// <summary>
		/// DomainRoleId for the 'OutputEvent' role in a OutputEventHasFields relationship.
		/// </summary>
		public static readonly System.Guid OutputEventDomainRoleId = new System.Guid(0x96678b7e, 0x2174, 0x43e3, 0x88, 0x31, 0x48, 0x08, 0xd7, 0xe0, 0xee, 0x4b);

		/// <summary>
		/// DomainRoleId for the 'OutputEventField' role in a OutputEventHasFields relationship.
		/// </summary>
		public static readonly System.Guid OutputEventFieldDomainRoleId = new System.Guid(0x010ecd59, 0x4ee1, 0x4889, 0x93, 0x08, 0x0c, 0x98, 0xfc, 0x4d, 0xa8, 0x8b);

		#endregion
	}

	#endregion

	#region FixUpDiagramBase class

	/// <summary>
	/// Base for the add rule that places new elements on the diagram. Elements already deleted by
	/// the time the rule fires are skipped.
	/// </summary>
	internal class FixUpDiagramBase : Microsoft.VisualStudio.Modeling.AddRule
	{
		protected virtual bool SkipFixup(Microsoft.VisualStudio.Modeling.ModelElement childElement)
		{
			// A rule that fires at top-level commit can see elements that were added and then
			// deleted in the same transaction; those must not get diagram shapes.
			return childElement.IsDeleted;
			
		}
	}

	#endregion

	#region FixUpDiagram class

	/// <summary>
	/// The rule is registered for each element type that gets a shape, but it starts disabled, so
	/// it does nothing until it is enabled at run time. Comment links use a later priority than the
	/// element rules, so the shapes at both ends exist before a link shape is added for them.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
	[Microsoft.VisualStudio.Modeling.RuleOn(typeof(global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses), FireTime=Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300100, InitiallyDisabled=true)]
	[Microsoft.VisualStudio.Modeling.RuleOn(typeof(global::ValraLix.Flow.Datastructures.Variable), FireTime=Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[Microsoft.VisualStudio.Modeling.RuleOn(typeof(global::ValraLix.Flow.Datastructures.OutputEvent), FireTime=Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[Microsoft.VisualStudio.Modeling.RuleOn(typeof(global::ValraLix.Flow.Datastructures.Function), FireTime=Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[Microsoft.VisualStudio.Modeling.RuleOn(typeof(global::ValraLix.Flow.Datastructures.Record), FireTime=Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[Microsoft.VisualStudio.Modeling.RuleOn(typeof(global::ValraLix.Flow.Datastructures.Comment), FireTime=Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	internal sealed class FixUpDiagram : FixUpDiagramBase
	{
		private Microsoft.VisualStudio.Modeling.ModelElement GetParentForCommentReferencesBaseDomainClasses(global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses childLink)
		{
			// A comment link is placed under the model that owns its Comment end, so it is drawn
			// on that model's diagram.
			return GetParentForComment(childLink.Comment);
		}

		public override void ElementAdded(Microsoft.VisualStudio.Modeling.ElementAddedEventArgs e)
		{
			if(e == null) throw new System.ArgumentNullException("e");
			Microsoft.VisualStudio.Modeling.ModelElement newElement = e.ModelElement;

			// The element may already have been removed by the time the commit fires.
			if (SkipFixup(newElement)) return;

			Microsoft.VisualStudio.Modeling.ModelElement parentElement;
			if (newElement is global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses)
			{
				parentElement = GetParentForCommentReferencesBaseDomainClasses((global::ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses)newElement);
			}
			else if (newElement is global::ValraLix.Flow.Datastructures.Variable)
			{
				parentElement = GetParentForVariable((global::ValraLix.Flow.Datastructures.Variable)newElement);
			}
			else if (newElement is global::ValraLix.Flow.Datastructures.OutputEvent)
			{
				parentElement = GetParentForOutputEvent((global::ValraLix.Flow.Datastructures.OutputEvent)newElement);
			}
			else if (newElement is global::ValraLix.Flow.Datastructures.Function)
			{
				parentElement = GetParentForFunction((global::ValraLix.Flow.Datastructures.Function)newElement);
			}
			else if (newElement is global::ValraLix.Flow.Datastructures.Record)
			{
				parentElement = GetParentForRecord((global::ValraLix.Flow.Datastructures.Record)newElement);
			}
			else if (newElement is global::ValraLix.Flow.Datastructures.Comment)
			{
				parentElement = GetParentForComment((global::ValraLix.Flow.Datastructures.Comment)newElement);
			}
			else
			{
				parentElement = null;
			}

			// Elements of other types, and elements not yet embedded in a DatastructureModel, get
			// a null parent and are left off the diagram.
			if (parentElement != null)
			{
				// Creates the shape for newElement under the shape of its parent element.
				Microsoft.VisualStudio.Modeling.Diagrams.Diagram.FixUpDiagram(parentElement, newElement);
			}
		}

		/// <summary>
		/// Returns the owning model, or null if the function is not embedded in one.
		/// </summary>
		public static global::ValraLix.Flow.Datastructures.DatastructureModel GetParentForFunction(global::ValraLix.Flow.Datastructures.Function root)
		{
			global::ValraLix.Flow.Datastructures.DatastructureModel elementWithRoot;
			elementWithRoot = root.DatastructureModel;

			if (elementWithRoot == null)
				return null;
			else
				return elementWithRoot;
		}

		public static global::ValraLix.Flow.Datastructures.DatastructureModel GetParentForOutputEvent(global::ValraLix.Flow.Datastructures.OutputEvent root)
		{
			global::ValraLix.Flow.Datastructures.DatastructureModel elementWithRoot;
			elementWithRoot = root.DatastructureModel;

			if (elementWithRoot == null)
				return null;
			else
				return elementWithRoot;
		}

		public static global::ValraLix.Flow.Datastructures.DatastructureModel GetParentForRecord(global::ValraLix.Flow.Datastructures.Record root)
		{
			global::ValraLix.Flow.Datastructures.DatastructureModel elementWithRoot;
			elementWithRoot = root.DatastructureModel;

			if (elementWithRoot == null)
				return null;
			else
				return elementWithRoot;
		}

		public static global::ValraLix.Flow.Datastructures.DatastructureModel GetParentForVariable(global::ValraLix.Flow.Datastructures.Variable root)
		{
			global::ValraLix.Flow.Datastructures.DatastructureModel elementWithRoot;
			elementWithRoot = root.DatastructureModel;

			if (elementWithRoot == null)
				return null;
			else
				return elementWithRoot;
		}

		public static global::ValraLix.Flow.Datastructures.DatastructureModel GetParentForComment(global::ValraLix.Flow.Datastructures.Comment root)
		{
			global::ValraLix.Flow.Datastructures.DatastructureModel elementWithRoot;
			elementWithRoot = root.DatastructureModel;

			if (elementWithRoot == null)
				return null;
			else
				return elementWithRoot;
		}
	}

	#endregion

	#region Record domain class

	/// <summary>
	/// Implements Record domain class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("f47c48d1-bf78-4e41-8e92-9e0bc5b2c94f")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"ValraLix.Flow.Datastructures.Record.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), @"ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx" )]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Validation.ValidationState(Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"ValraLix.Flow.Datastructures.Record.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), @"ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx" )]
	public class Record : global::ValraLix.Flow.Datastructures.BaseDomainClass
	{
		#region Validation

		[Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateFieldCount(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// An empty record is logged as an error, but validation continues so that type errors
			// in the same pass are still reported. This method runs on open, on save and from the
			// validation menu.
			if (this.Fields.Count == 0)
			{
				string message = string.Format("The record '{0}' must contain at least one field.", this.Name);
				context.LogError(message, "Record.ValidateFieldCount", this);
			}

			global::ValraLix.Dsl.ValidationHelper.CheckFieldTypes<global::ValraLix.Flow.Datastructures.RecordField>(
				context,
				this.Fields,
				"Record.ValidateFieldTypes",
				(global::ValraLix.Flow.Datastructures.RecordField field) => field.Type.AsDslType(this.Store) != global::ValraLix.Flow.HardwareDescription.Data.DslDataType.Unknown,
				(global::ValraLix.Flow.Datastructures.RecordField field) => field.Type.AsDslType(this.Store).ToString(),
				(global::ValraLix.Flow.Datastructures.RecordField field) => field.Name,
				this.Name);
		}

		[Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateFields(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// Duplicate field names inside one record are reported; names in different records are
			// not compared against each other.
			global::ValraLix.Dsl.ValidationHelper.CheckNameUniqueness<global::ValraLix.Flow.Datastructures.RecordField>(
				context,
				this.Fields,
				"Record.ValidateFields",
				(global::ValraLix.Flow.Datastructures.RecordField field) => field.Name);
		}

		#endregion

		#region Domain properties

		#region RecordIdPropertyHandler

		/// <summary>
		/// Provides access to the domain property.
		/// </summary>
		internal sealed class RecordIdPropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.Datastructures.Record, byte>
		{
			private RecordIdPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// DomainPropertyId for the RecordId domain property.
			/// </summary>
			public override sealed System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::ValraLix.Flow.Datastructures.Record.RecordIdDomainPropertyId; }
			}

			/// <summary>
			/// GetValue method for the Record.RecordId domain property.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="Generated code.")]
			public override sealed byte GetValue(global::ValraLix.Flow.Datastructures.Record element)
			{
				if (element == null) throw new System.ArgumentNullException("element");
				// Reads the backing field directly, without going through the store.
				return element.recordIdPropertyStorage;
			}

			/// <summary>
			/// SetValue method for the Record.RecordId domain property.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="Generated code.")]
			public override sealed void SetValue(global::ValraLix.Flow.Datastructures.Record element, byte newValue)
			{
				if (element == null) throw new System.ArgumentNullException("element");
				byte oldValue = GetValue(element);
				// The change notifications and the storage write happen only when the value really
				// differs, so setting the same id again raises no change events. ValueChanging
				// must run before the store is written and ValueChanged after it, so the modeling
				// store can record the change for undo and rules.
				if (newValue != oldValue)
				{
					base.ValueChanging(element, oldValue, newValue);
					element.recordIdPropertyStorage = newValue;
					base.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// The singleton object for the class.
			/// </summary>
			public readonly static RecordIdPropertyHandler Instance = new RecordIdPropertyHandler();
		}

		#endregion

		#region RecordId domain property code

		/// <summary>
		/// Storage for the RecordId domain property.
		/// </summary>
		private byte recordIdPropertyStorage;

		/// <summary>
		/// Gets or sets the value of the RecordId domain property.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("86b701ee-82f4-4818-9842-c6af05435ed0")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"ValraLix.Flow.Datastructures.Record/RecordId.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), @"ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx" )]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"ValraLix.Flow.Datastructures.Record/RecordId.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), @"ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx" )]
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource(@"ValraLix.Flow.Datastructures.Record/RecordId.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), @"ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx" )]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification="Generated DSL code.")]
		public byte RecordId
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.recordIdPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The setter goes through the handler so that the change is tracked by the store.
				// The getter reads the field directly.
				global::ValraLix.Flow.Datastructures.Record.RecordIdPropertyHandler.Instance.SetValue(this, value);
			}
		}
	
		#endregion
		#endregion	

		#region Constructors and domain class factory methods

		/// <summary>
		/// Initializes a new instance of the Record domain class.
		/// </summary>
		/// <param name="store">The <see cref="Microsoft.VisualStudio.Modeling.Store"/> in which the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the instance has been initialized.</param>
	  	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public Record(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of the Record domain class.
		/// </summary>
		/// <param name="partition">The <see cref="Microsoft.VisualStudio.Modeling.Partition"/> in which the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the instance has been initialized.</param>
		public Record(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Gets the DatastructureModel instance that is the target of the DatastructureModelHasRecords link associated with this Record instance.
		/// </summary>
		public virtual global::ValraLix.Flow.Datastructures.DatastructureModel DatastructureModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Null while the record is not embedded in a DatastructureModel.
				return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords.RecordDomainRoleId) as global::ValraLix.Flow.Datastructures.DatastructureModel;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords.RecordDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the collection of RecordField instances that are the Fields of the RecordHasFields links associated with this Record instance.
		/// </summary>
		public virtual Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.RecordField> Fields
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.RecordField>, global::ValraLix.Flow.Datastructures.RecordField>(global::ValraLix.Flow.Datastructures.RecordHasFields.RecordDomainRoleId);
			}
		}
		#endregion
		#region Customizing additions

		/// <summary>
		/// Determines whether this element can merge with the proto-element.
		/// </summary>
		/// <param name="rootElement">Proto-element for merging.</param>
		/// <param name="elementGroupPrototype">Element group prototype for the rootElement.</param>
		/// <returns>
		/// 	<c>true</c> if this instance [can merge] rootElement; otherwise, <c>false</c>.
		/// </returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="Generated code.")]
		protected override bool CanMerge(Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null) throw new System.ArgumentNullException("elementGroupPrototype");
			if (rootElement != null)
			{
				// Resolves the prototype's class id through the partition's domain data directory
				// so that derivation can be tested.
				Microsoft.VisualStudio.Modeling.DomainClassInfo proto = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// Any class derived from RecordField can be merged into a record, not only
				// RecordField itself. Other prototypes fall back to the base decision. A null
				// rootElement skips this check rather than throwing; only a null group prototype
				// throws.
				if (proto.IsDerivedFrom(global::ValraLix.Flow.Datastructures.RecordField.DomainClassId))
				{
					return true;
				}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Relates sourceElement to this instance.
		/// </summary>
		/// <param name="sourceElement">The element for
		/// which the relationship is being asked.</param>
		/// <param name="elementGroup">A group containing relationship as well as source and target of the relationship, in case the client needs to create the relationship. Can be null, in which case the client queries whether the relationship should be created the traditional way. Must be null if the relationship is a link and the link has no shape.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="Generated code.")]
		protected override void MergeRelate(Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (sourceElement == null) throw new System.ArgumentNullException("sourceElement");

			if (sourceElement is global::ValraLix.Flow.Datastructures.RecordField)
			{
				// Adding to Fields creates the embedding RecordHasFields link, which makes the
				// merged field a child of this record.
				this.Fields.Add((global::ValraLix.Flow.Datastructures.RecordField) sourceElement);
			}
			else if (sourceElement is Microsoft.VisualStudio.Modeling.ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
			{
				return;
			}
			else
			{
				base.MergeRelate(sourceElement, elementGroup);
			}
		}

		/// <summary>
		/// Disconnects sourceElement from this instance.
		/// </summary>
		/// <param name="sourceElement">The element for
		/// which the relationship is deleted, by proto is solely used for the DomainRole.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Microsoft.VisualStudio.Modeling.Design", "DSL0001")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="Generated code.")]
		protected override void MergeDisconnect(Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			if (sourceElement == null) throw new System.ArgumentNullException("sourceElement");

			global::ValraLix.Flow.Datastructures.RecordField sourceElementAsRecordField = sourceElement as global::ValraLix.Flow.Datastructures.RecordField;
			if (sourceElementAsRecordField != null)
			{
				// Every RecordHasFields link between this record and the field is deleted, in case
				// more than one exists. Passing both role ids to Delete limits delete propagation
				// for these roles, so the link is removed without the deletion spreading through
				// it.
				foreach(Microsoft.VisualStudio.Modeling.ElementLink link in  global::ValraLix.Flow.Datastructures.RecordHasFields.GetLinks(this, sourceElementAsRecordField))
				{
					link.Delete(global::ValraLix.Flow.Datastructures.RecordHasFields.RecordDomainRoleId, global::ValraLix.Flow.Datastructures.RecordHasFields.RecordFieldDomainRoleId);
				}
			}
			else
			{
				base.MergeDisconnect(sourceElement);
			}
		}

		
		/// <summary>
		/// Configures the merged record by assigning it the next free record id
		/// of all records in the project of the active document.
		/// </summary>
		/// <param name="elementGroup">The element group being merged.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="Generated code.")]
		protected override void MergeConfigure(Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			// Base configuration runs first, and the record id is assigned only afterwards. The
			// Debug.Assert calls below only check in debug builds; in release builds a missing
			// data service would fail later, when GetAllDatastructures is called on null.
			base.MergeConfigure(elementGroup);
			EnvDTE._DTE DTE = global::ValraLix.VsxTools.CurrentDTE.Instance;
			global::ValraLix.Flow.Datastructures.DataService.IDatastructureDataService MPLabDataService = global::ValraLix.VsxTools.ServiceProvider.GetService(typeof(global::ValraLix.Flow.Datastructures.DataService.SDatastructureDataService)) as global::ValraLix.Flow.Datastructures.DataService.IDatastructureDataService;
			global::System.Diagnostics.Debug.Assert(MPLabDataService != null, "IDatastructureDataService");
			Microsoft.VisualStudio.Shell.Interop.IVsRunningDocumentTable docTable = global::ValraLix.VsxTools.ServiceProvider.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.IVsRunningDocumentTable)) as Microsoft.VisualStudio.Shell.Interop.IVsRunningDocumentTable;
			global::System.Diagnostics.Debug.Assert(docTable != null, "IVsRunningDocumentTable");

			// Get the VSHierarchy of the current open document.
			global::ValraLix.VsxTools.HierarchyItem hItem = null;
			// Finds the running-document entry whose moniker equals the active document's full
			// name, because only that entry supplies the hierarchy item needed to query the whole
			// project. The comparison is an exact, case-sensitive string match, and the first
			// match wins.
			foreach (global::ValraLix.VsxTools.IVsRunningDocumentTableExtensions.RdtInfo info in global::ValraLix.VsxTools.IVsRunningDocumentTableExtensions.GetDocDataForOpenDocuments(docTable))
			{
				if (info.MkDocument == DTE.ActiveDocument.FullName)
				{
					hItem = info.Item;
					break;
				}
			}
			global::System.Diagnostics.Debug.Assert(hItem != null, "HierarchyItem");
			// If the active document is not found in the running document table, the record keeps
			// its default RecordId. Release builds skip the assertion above and return quietly.
			if (hItem == null) return;

			//select all datastructures in project
			global::ValraLix.Flow.Datastructures.Data.DatastructureModelData datastructures = MPLabDataService.GetAllDatastructures(hItem.VsHierarchy);
			byte byteId = 0;
			// The new id is one more than the highest RecordId among all records the data service
			// returns for the project, so gaps left by deleted records are never reused. For
			// existing ids 1, 4 and 2 the maximum is 4 and the new record gets 5. The Count check
			// keeps Enumerable.Max off an empty sequence, where it would throw; with no records
			// the id stays 0 and becomes 1.
			if (datastructures.Records.Count > 0) byteId = System.Math.Max(byteId, System.Linq.Enumerable.Max(datastructures.Records, (global::ValraLix.Flow.Datastructures.Data.RecordData record) => record.RecordId));

			// With 255 in use there is no next id; the record keeps its RecordId.
			if (byteId == byte.MaxValue) return;
			byteId++;		
			this.RecordId = byteId;
			
		}

		#endregion	


		#region Static fields and constants

		/// <summary>
		/// Domain class Id for the Record domain class.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xf47c48d1, 0xbf78, 0x4e41, 0x8e, 0x92, 0x9e, 0x0b, 0xc5, 0xb2, 0xc9, 0x4f);

		/// <summary>
		/// Domain property Id for domain property 'RecordId'.
		/// </summary>
		public static readonly System.Guid RecordIdDomainPropertyId = new System.Guid(0x86b701ee, 0x82f4, 0x4818, 0x98, 0x42, 0xc6, 0xaf, 0x05, 0x43, 0x5e, 0xd0);

		#endregion
	}
	#endregion
}
#pragma warning restore 1591
