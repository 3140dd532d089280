namespace ValraLix.Flow.Datastructures
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Resources;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	/// <summary>
	/// DomainRelationship FunctionHasReturnValues.
	/// Records ownership of a ReturnValue instance by a Function instance. 
	/// </summary>
	[CLSCompliant(true)]
	[DomainObjectId("b5b9e621-7e60-437c-b58c-87d401cdc624")]
	[DisplayNameResource("ValraLix.Flow.Datastructures.FunctionHasReturnValues.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.Datastructures.FunctionHasReturnValues.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[DomainRelationshipAttribute(IsEmbedding=true)]
	public class FunctionHasReturnValues : ElementLink
	{
		#region Constructor
		/// <summary>
		/// FunctionHasReturnValues domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xb5b9e621, 0x7e60, 0x437c, 0xb5, 0x8c, 0x87, 0xd4, 0x01, 0xcd, 0xc6, 0x24);
		/// <summary>
		/// FunctionHasReturnValues domain relationship constructor.
		/// </summary>
        public FunctionHasReturnValues(global::ValraLix.Flow.Datastructures.Function source, global::ValraLix.Flow.Datastructures.ReturnValue target) :
				base((source != null) ? source.Partition : null, new RoleAssignment[] { new RoleAssignment(FunctionHasReturnValues.FunctionDomainRoleId, source), new RoleAssignment(FunctionHasReturnValues.ReturnValueDomainRoleId, target) }, null)
		{
		}
		/// <summary>
		/// FunctionHasReturnValues domain relationship constructor.
		/// </summary>
		public FunctionHasReturnValues(global::Microsoft.VisualStudio.Modeling.Store store, params RoleAssignment[] roleAssignments) : 
				base((store != null) ? store.DefaultPartitionForClass(FunctionHasReturnValues.DomainClassId) : null, roleAssignments, null)
		{
		}
		/// <summary>
		/// FunctionHasReturnValues domain relationship constructor.
		/// </summary>
		public FunctionHasReturnValues(global::Microsoft.VisualStudio.Modeling.Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base((store != null) ? store.DefaultPartitionForClass(FunctionHasReturnValues.DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// FunctionHasReturnValues domain relationship constructor.
		/// </summary>
		public FunctionHasReturnValues(Partition partition, params RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// FunctionHasReturnValues domain relationship constructor.
		/// </summary>
		public FunctionHasReturnValues(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Domain role Function
		/// <summary>
		/// Returns the Guid identifying the Function role. 
		/// For performance and cross language support, role identifiers are useful when calling Role based methods. 
		/// </summary>
		public static readonly global::System.Guid FunctionDomainRoleId = new global::System.Guid(0xb6b1b68e, 0x3435, 0x4a44, 0x8d, 0x7e, 0x30, 0x75, 0x57, 0x3f, 0xde, 0xf1);
		/// <summary>
		/// Gets or sets the "Function" role of this FunctionHasReturnValues ElementLink.
		/// </summary>
		[DomainObjectId("b6b1b68e-3435-4a44-8d7e-3075573fdef1")]
		[DisplayNameResource("ValraLix.Flow.Datastructures.FunctionHasReturnValues/Function.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="ReturnValues", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.FunctionHasReturnValues/Function.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroMany)]
		[DescriptionResource("ValraLix.Flow.Datastructures.FunctionHasReturnValues/Function.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.Function Function
		{
			// The store's role accessors are stepped over under the debugger, so stepping into
			// Function lands on the caller rather than the framework lookup.
			[DebuggerStepThrough]
			get
			{
				// The cast cannot fail for a well-formed link because the Function role is
				// declared with the Function type; it returns null only if the role player is
				// unset.
				return (global::ValraLix.Flow.Datastructures.Function)DomainRoleInfo.GetRolePlayer(this, FunctionHasReturnValues.FunctionDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning a new Function moves this link, and therefore the owned ReturnValue,
				// under another owner; the change runs through the store and so needs an open
				// transaction.
				DomainRoleInfo.SetRolePlayer(this, FunctionHasReturnValues.FunctionDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets or sets the Function involved on the "Function" link of an instance of the FunctionHasReturnValues class.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.Function GetFunction(global::ValraLix.Flow.Datastructures.ReturnValue element)
		{
			// The lookup starts from the ReturnValue side, whose multiplicity is ZeroOne, so at
			// most one Function comes back; a ReturnValue not yet embedded yields null.
			return DomainRoleInfo.GetLinkedElement(element, FunctionHasReturnValues.ReturnValueDomainRoleId) as global::ValraLix.Flow.Datastructures.Function;
		}
		/// <summary>
		/// Gets or sets the Function involved on the "Function" link of an instance of the FunctionHasReturnValues class.
		/// </summary>
		[DebuggerStepThrough]
		public static void SetFunction(global::ValraLix.Flow.Datastructures.ReturnValue element, global::ValraLix.Flow.Datastructures.Function newFunction)
		{
			// Passing null here removes the embedding link instead of creating one, leaving the
			// ReturnValue without an owner.
			DomainRoleInfo.SetLinkedElement(element, FunctionHasReturnValues.ReturnValueDomainRoleId, newFunction);
		}
		#endregion // Domain role Function
		#region Domain role ReturnValue
		/// <summary>
		/// Returns the Guid identifying the ReturnValue role. 
		/// For performance and cross language support, role identifiers are useful when calling Role based methods. 
		/// </summary>
		public static readonly global::System.Guid ReturnValueDomainRoleId = new global::System.Guid(0xf1b53c50, 0xa9a2, 0x4dc3, 0x84, 0x3, 0x12, 0x20, 0xda, 0x33, 0x97, 0x26);
		/// <summary>
		/// Gets or sets the "ReturnValue" role of this FunctionHasReturnValues ElementLink.
		/// </summary>
		[DomainObjectId("f1b53c50-a9a2-4dc3-8403-1220da339726")]
		[DisplayNameResource("ValraLix.Flow.Datastructures.FunctionHasReturnValues/ReturnValue.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="Function", PropertyDisplayNameKey="ValraLix.Flow.Datastructures.FunctionHasReturnValues/ReturnValue.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=Multiplicity.ZeroOne)]
		[DescriptionResource("ValraLix.Flow.Datastructures.FunctionHasReturnValues/ReturnValue.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public virtual global::ValraLix.Flow.Datastructures.ReturnValue ReturnValue
		{
			// Marked the same way as the Function accessor so the debugger skips the role lookup.
			[DebuggerStepThrough]
			get
			{
				// Returns null when the ReturnValue role has not been assigned, for example while
				// the link is still being built from RoleAssignments.
				return (global::ValraLix.Flow.Datastructures.ReturnValue)DomainRoleInfo.GetRolePlayer(this, FunctionHasReturnValues.ReturnValueDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Replacing the target re-parents a different ReturnValue under the same Function;
				// the previous ReturnValue keeps existing but no longer has this owner.
				DomainRoleInfo.SetRolePlayer(this, FunctionHasReturnValues.ReturnValueDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets or sets the collection of ReturnValue involved on the "ReturnValue" link of the given instance of Function.
		/// </summary>
		[DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.ReturnValue> GetReturnValues(global::ValraLix.Flow.Datastructures.Function element)
		{
			// The returned collection is live: adding to it creates a FunctionHasReturnValues
			// link, and removing from it deletes the link, which also deletes the ReturnValue
			// because the target role propagates delete.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.ReturnValue>, global::ValraLix.Flow.Datastructures.ReturnValue>(element, global::ValraLix.Flow.Datastructures.FunctionHasReturnValues.FunctionDomainRoleId);
		}
		/// <summary>
		/// Gets or sets the collection of FunctionHasReturnValues links involved on the "Function" link of the given instance of Function class.
		/// </summary>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.FunctionHasReturnValues> GetLinksToReturnValues(global::ValraLix.Flow.Datastructures.Function functionInstance)
		{
			// The links come from the Function side with ZeroMany multiplicity, so the collection
			// is empty, never null, for a Function with no return values.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.FunctionHasReturnValues>(functionInstance, global::ValraLix.Flow.Datastructures.FunctionHasReturnValues.FunctionDomainRoleId);
		}
		/// <summary>
		/// Gets or sets the collection of FunctionHasReturnValues links involved on the "ReturnValue" link of the given instance of ReturnValue class.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.FunctionHasReturnValues GetLinkToFunction(global::ValraLix.Flow.Datastructures.ReturnValue returnValueInstance)
		{
			// The query starts from the ReturnValue role, whose multiplicity is ZeroOne.
			System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.FunctionHasReturnValues> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.FunctionHasReturnValues>(returnValueInstance, global::ValraLix.Flow.Datastructures.FunctionHasReturnValues.ReturnValueDomainRoleId);
			// More than one link would mean two Functions embed the same ReturnValue; release
			// builds skip this check and take the first link.
			Debug.Assert(links.Count <= 1, "Multiplicity of ReturnValue not obeyed.");
			// Zero links means the ReturnValue is not embedded by any Function.
			return links.Count == 0 ? null : links[0];
		}
		#endregion
		#region Role navigation methods
		/// <summary>
		/// Returns a list of links of type FunctionHasReturnValues for which the specified Function plays the Function role
		/// and the specified ReturnValue plays the ReturnValue role.
		/// </summary>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.Datastructures.FunctionHasReturnValues> GetLinks(global::ValraLix.Flow.Datastructures.Function source, global::ValraLix.Flow.Datastructures.ReturnValue target)
		{
			// A fresh list is built so the caller gets a read-only snapshot that does not follow
			// later store changes.
			List<global::ValraLix.Flow.Datastructures.FunctionHasReturnValues> links = new List<global::ValraLix.Flow.Datastructures.FunctionHasReturnValues>();
			// Links are enumerated from the source side, so a null source is not handled here.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.FunctionHasReturnValues> alllinks = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.FunctionHasReturnValues>(source, global::ValraLix.Flow.Datastructures.FunctionHasReturnValues.FunctionDomainRoleId);
			foreach (global::ValraLix.Flow.Datastructures.FunctionHasReturnValues link in alllinks)
			{
				// Comparison calls Equals on target, so target must not be null; a link whose
				// ReturnValue is unset simply fails to match.
				if (target.Equals(link.ReturnValue))
					links.Add(link);
			}
			// Given the ZeroOne target multiplicity this normally holds zero or one link, but the
			// result is a list so no count is assumed.
			return links.AsReadOnly();
		}
		/// <summary>
		/// Returns a FunctionHasReturnValues for which the specified Function plays the Function role
		/// and the specified ReturnValue plays the ReturnValue role.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ValraLix.Flow.Datastructures.FunctionHasReturnValues GetLink(global::ValraLix.Flow.Datastructures.Function source, global::ValraLix.Flow.Datastructures.ReturnValue target)
		{
			// Same scan as GetLinks, stopping at the first match instead of collecting all of
			// them.
			System.Collections.Generic.IList<global::ValraLix.Flow.Datastructures.FunctionHasReturnValues> alllinks = DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.Datastructures.FunctionHasReturnValues>(source, global::ValraLix.Flow.Datastructures.FunctionHasReturnValues.FunctionDomainRoleId);
			foreach (global::ValraLix.Flow.Datastructures.FunctionHasReturnValues link in alllinks)
			{
				// target must be non-null because Equals is called on it.
				if (target.Equals(link.ReturnValue))
					return link;
			}
			// null when source owns no link to target.
			return null;
		}
		#endregion
	}
}
