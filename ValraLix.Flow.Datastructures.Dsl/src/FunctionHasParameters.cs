using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
using ValraLix.Flow.Datastructures;
namespace ValraLix.Flow.Datastructures
{
	#region Related elements
	/// <summary>
	/// <para>This class represents the FunctionHasParameters link</para>
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.FunctionHasParameters.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("749412e2-531e-43d5-af66-478be7119c85")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.FunctionHasParameters.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	public class FunctionHasParameters : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		/// <summary>
		/// FunctionHasParameters domain relationship Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x749412e2, 0x531e, 0x43d5, 0xaf, 0x66, 0x47, 0x8b, 0xe7, 0x11, 0x9c, 0x85);
		/// <summary>
		/// Function domain role Id.
		/// </summary>
		public static readonly System.Guid FunctionDomainRoleId = new System.Guid(0x98876c29, 0xd02c, 0x4949, 0x95, 0xee, 0x73, 0x1f, 0xc1, 0x2e, 0xa6, 0xa7);
		/// <summary>
		/// Parameter domain role Id.
		/// </summary>
		public static readonly System.Guid ParameterDomainRoleId = new System.Guid(0xf84cd556, 0xd94b, 0x4866, 0x91, 0xb3, 0xf3, 0x63, 0x32, 0xf0, 0x8f, 0x90);
		#region Constructors and domain class factory method
		/// <summary>
		/// FunctionHasParameters domain relationship constructor.
		/// </summary>
		/// <param name="source">The source role instance.</param>
		/// <param name="target">The target role instance.</param>
		public FunctionHasParameters(global::ValraLix.Flow.Datastructures.Function source, global::ValraLix.Flow.Datastructures.Parameter target) : base((source == null ? null : source.Partition), new RoleAssignment[] { new RoleAssignment(global::ValraLix.Flow.Datastructures.FunctionHasParameters.FunctionDomainRoleId, source), new RoleAssignment(global::ValraLix.Flow.Datastructures.FunctionHasParameters.ParameterDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// FunctionHasParameters domain relationship constructor.
		/// </summary>
		/// <param name="store">The Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public FunctionHasParameters(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments)
		{
		}

		/// <summary>
		/// FunctionHasParameters domain relationship constructor.
		/// </summary>
		/// <param name="store">The Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments"></param>
		public FunctionHasParameters(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// FunctionHasParameters domain relationship constructor.
		/// </summary>
		/// <param name="partition">The Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public FunctionHasParameters(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// FunctionHasParameters domain relationship constructor.
		/// </summary>
		/// <param name="partition">The Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments"></param>
		public FunctionHasParameters(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Role properties
		#region Function

		/// <summary>
		/// Gets or Sets the linked element playing the Function role.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.FunctionHasParameters/Function.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Parameters", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.FunctionHasParameters/Function.PropertyDisplayName", PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("98876c29-d02c-4949-95ee-731fc12ea6a7")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.FunctionHasParameters/Function.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.Function Function
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Direct cast, so it throws if the role player is of a class other than Function.
				return (global::ValraLix.Flow.Datastructures.Function)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.Datastructures.FunctionHasParameters.FunctionDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Re-points this link to another function. The Function role allows any number of
				// links per function.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.Datastructures.FunctionHasParameters.FunctionDomainRoleId, value);
			}
		}
		#endregion
		#region Parameter

		/// <summary>
		/// Returns the linked elements playing the Parameter role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Parameter> GetParameters(global::ValraLix.Flow.Datastructures.Function element)
		{
			// Walks from the Function role, so the collection holds every parameter embedded in
			// that function.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Parameter>, global::ValraLix.Flow.Datastructures.Parameter>(element, global::ValraLix.Flow.Datastructures.FunctionHasParameters.FunctionDomainRoleId);
		}

		/// <summary>
		/// Returns a strongly typed read-only collection of all links to Parameters.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.FunctionHasParameters> GetLinksToParameters(global::ValraLix.Flow.Datastructures.Function functionInstance)
		{
			// Returns the links rather than the parameters, for callers that need the link objects
			// themselves.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.FunctionHasParameters>(functionInstance, global::ValraLix.Flow.Datastructures.FunctionHasParameters.FunctionDomainRoleId);
		}

		/// <summary>
		///  Gets or sets the linked element playing the Parameter role via FunctionHasParameters link.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.Datastructures.FunctionHasParameters/Parameter.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.Datastructures.FunctionHasParameters/Parameter.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Function", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.FunctionHasParameters/Parameter.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("f84cd556-d94b-4866-91b3-f36332f08f90")]
		public virtual global::ValraLix.Flow.Datastructures.Parameter Parameter
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The Parameter role has multiplicity One: each parameter is embedded by exactly
				// one function link. Deleting that link also deletes the parameter, since the role
				// propagates delete.
				return (global::ValraLix.Flow.Datastructures.Parameter)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ValraLix.Flow.Datastructures.FunctionHasParameters.ParameterDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ValraLix.Flow.Datastructures.FunctionHasParameters.ParameterDomainRoleId, value);
			}
		}

		/// <summary>
		/// Returns the link to Function, if any.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ValraLix.Flow.Datastructures.FunctionHasParameters GetLinkToFunction(global::ValraLix.Flow.Datastructures.Parameter parameterInstance)
		{
			System.Collections.Generic.IList<FunctionHasParameters> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.FunctionHasParameters>(parameterInstance, global::ValraLix.Flow.Datastructures.FunctionHasParameters.ParameterDomainRoleId);
			// Checked only in debug builds. With more than one link, a release build returns the
			// first.
			System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Parameter not obeyed.");
			// A parameter with no function link gives null, not an exception.
			if (links.Count == 0)
			{
				return null;
			}
			return links[0];
		}

		/// <summary>
		///  Gets or sets the linked element playing the Function role via FunctionHasParameters link.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ValraLix.Flow.Datastructures.Function GetFunction(global::ValraLix.Flow.Datastructures.Parameter element)
		{
			// Null when the parameter is not embedded in any function.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ValraLix.Flow.Datastructures.FunctionHasParameters.ParameterDomainRoleId) as global::ValraLix.Flow.Datastructures.Function;
		}

		/// <summary>
		///  Sets the linked element playing the Function role via FunctionHasParameters link.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetFunction(global::ValraLix.Flow.Datastructures.Parameter element, global::ValraLix.Flow.Datastructures.Function newFunction)
		{
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ValraLix.Flow.Datastructures.FunctionHasParameters.ParameterDomainRoleId, newFunction);
		}
		#endregion
		/// <summary>
		/// Retrieves all links between a source Function and a target Parameter.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.FunctionHasParameters> GetLinks(global::ValraLix.Flow.Datastructures.Function source, global::ValraLix.Flow.Datastructures.Parameter target)
		{
			// Results are gathered into a new list, so the read-only collection returned does not
			// change when links change later.
			System.Collections.Generic.List<global::ValraLix.Flow.Datastructures.FunctionHasParameters> list = new System.Collections.Generic.List<global::ValraLix.Flow.Datastructures.FunctionHasParameters>();
			System.Collections.Generic.IList<FunctionHasParameters> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.FunctionHasParameters>(source, global::ValraLix.Flow.Datastructures.FunctionHasParameters.FunctionDomainRoleId);
			foreach (FunctionHasParameters item in links)
			{
				// The target must not be null. Matching uses Equals on the Parameter role player.
				if (target.Equals(item.Parameter))
				{
					list.Add(item);
				}
			}
			return list.AsReadOnly();
		}

		/// <summary>
		/// Retrieves the link between a source Function and a target Parameter.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ValraLix.Flow.Datastructures.FunctionHasParameters GetLink(global::ValraLix.Flow.Datastructures.Function source, global::ValraLix.Flow.Datastructures.Parameter target)
		{
			// Unlike GetLinks, this stops at the first match, and returns null when there is none.
			System.Collections.Generic.IList<FunctionHasParameters> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.FunctionHasParameters>(source, global::ValraLix.Flow.Datastructures.FunctionHasParameters.FunctionDomainRoleId);
			foreach (FunctionHasParameters item in links)
			{
				if (target.Equals(item.Parameter))
				{
					return item;
				}
			}
			return null;
		}
		#endregion
	}
	#endregion
}
