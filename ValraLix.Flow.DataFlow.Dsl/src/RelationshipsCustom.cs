using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// DomainClass CodeBlockHasInputs.
	/// </summary>
	[DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlockHasInputs.DisplayName", typeof(DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.CodeBlockHasInputs.Description", typeof(DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainObjectId("a85e9fec-ff70-4e50-900f-8676e41535ae")]
	[DomainModelOwner(typeof(DataFlowDomainModel))]
	[DomainRelationship(IsEmbedding = true)]
	[CLSCompliant(true)]
	public class CodeBlockHasInputs : ElementLink
	{
		#region Constructor, domain properties and domain roles
		
		/// <summary>
		/// CodeBlockHasInputs domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xa85e9fec, 0xff70, 0x4e50, 0x90, 0x0f, 0x86, 0x76, 0xe4, 0x15, 0x35, 0xae);
		/// <summary>
		/// CodeBlockDomainRole domain role Id.
		/// </summary>
		public static readonly Guid CodeBlockDomainRoleId = new Guid(0x70b3b1e2, 0xfe0c, 0x4e2d, 0xa2, 0x6f, 0x22, 0xdc, 0x8d, 0x29, 0x7a, 0x37);
		/// <summary>
		/// CodeBlockInputFieldDomainRole domain role Id.
		/// </summary>
		public static readonly Guid CodeBlockInputFieldDomainRoleId = new Guid(0x5a989198, 0x5baf, 0x4fdd, 0x82, 0x43, 0xa8, 0xb8, 0xc4, 0xd1, 0xbd, 0xe3);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="source">Source domain role instance.</param>
		/// <param name="target">Target domain role instance.</param>
		public CodeBlockHasInputs(CodeBlock source, CodeBlockInputField target)
			: base(source != null ? source.Partition : null,
				new RoleAssignment(CodeBlockDomainRoleId, source),
				new RoleAssignment(CodeBlockInputFieldDomainRoleId, target))
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store containing the element.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public CodeBlockHasInputs(Store store, params RoleAssignment[] roleAssignments)
			: base(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the element is created.</param>
		public CodeBlockHasInputs(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public CodeBlockHasInputs(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the element is created.</param>
		public CodeBlockHasInputs(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// DomainRole CodeBlock.
		/// </summary>
		[DomainObjectId("70b3b1e2-fe0c-4e2d-a26f-22dc8d297a37")]
		[DomainRole(DomainRoleOrder.Source, Multiplicity = Multiplicity.ZeroMany, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, PropertyName = "Inputs", PropertyDisplayNameKey = "ValraLix.Flow.DataFlow.CodeBlockHasInputs/CodeBlock.PropertyDisplayName")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlockHasInputs/CodeBlock.DisplayName", typeof(DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.CodeBlockHasInputs/CodeBlock.Description", typeof(DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual CodeBlock CodeBlock
		{
			[DebuggerStepThrough]
			get
			{
				// The cast is on the block role, so the store must hold a CodeBlock there; a role
				// player of another type throws InvalidCastException.
				return (CodeBlock)DomainRoleInfo.GetRolePlayer(this, CodeBlockDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Reassigning the block role changes which block embeds this field, and so which
				// block's deletion also deletes the field.
				DomainRoleInfo.SetRolePlayer(this, CodeBlockDomainRoleId, value);
			}
		}
		/// <summary>
		/// Pseudo property CodeBlock
		/// Pseudo role CodeBlock
		/// </summary>
		[DebuggerStepThrough]
		public static CodeBlock GetCodeBlock(CodeBlockInputField element)
		{
			// Navigates from the field across the field role to the block. The as cast yields null
			// instead of throwing when the field has no block.
			return DomainRoleInfo.GetLinkedElement(element, CodeBlockInputFieldDomainRoleId) as CodeBlock;
		}
		/// <summary>
		/// Pseudo property CodeBlock
		/// Pseudo role CodeBlock
		/// </summary>
		[DebuggerStepThrough]
		public static void SetCodeBlock(CodeBlockInputField element, CodeBlock newCodeBlock)
		{
			// Moves the field to newCodeBlock by relinking its single owning link, since the field
			// role allows one link only.
			DomainRoleInfo.SetLinkedElement(element, CodeBlockInputFieldDomainRoleId, newCodeBlock);
		}
		/// <summary>
		/// DomainRole CodeBlockInputField.
		/// </summary>
		[DomainObjectId("5a989198-5baf-4fdd-8243-a8b8c4d1bde3")]
		[DomainRole(DomainRoleOrder.Target, Multiplicity = Multiplicity.One, PropagatesCopy = PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, PropagatesDelete = true, PropertyName = "CodeBlock", PropertyDisplayNameKey = "ValraLix.Flow.DataFlow.CodeBlockHasInputs/CodeBlockInputField.PropertyDisplayName")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlockHasInputs/CodeBlockInputField.DisplayName", typeof(DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.CodeBlockHasInputs/CodeBlockInputField.Description", typeof(DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual CodeBlockInputField CodeBlockInputField
		{
			[DebuggerStepThrough]
			get
			{
				// Deleting the block deletes this field along with it, because the field role sets
				// PropagatesDelete.
				return (CodeBlockInputField)DomainRoleInfo.GetRolePlayer(this, CodeBlockInputFieldDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Copying the field copies this link and the block on the opposite side, because
				// the field role uses PropagatesCopyToLinkAndOppositeRolePlayer.
				DomainRoleInfo.SetRolePlayer(this, CodeBlockInputFieldDomainRoleId, value);
			}
		}
		/// <summary>
		/// Pseudo property Inputs
		/// Pseudo role Inputs
		/// </summary>
		[DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<CodeBlockInputField> GetInputs(CodeBlock element)
		{
			// Returns a live collection over the block's input links, so adding or removing fields
			// through it creates or deletes links and must run inside a store transaction.
			return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<CodeBlockInputField>, CodeBlockInputField>(element, CodeBlockDomainRoleId);
		}
		/// <summary>
		/// Enumerates links to CodeBlock instances along CodeBlockHasInputs.
		/// </summary>
		/// <param name="codeBlockInstance">CodeBlock instance to navigate from.</param>
		/// <returns>ReadOnlyCollection of CodeBlockHasInputs elements.</returns>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<CodeBlockHasInputs> GetLinksToInputs(CodeBlock codeBlockInstance)
		{
			// Returns the links themselves rather than the fields, for callers that need link data
			// or want to delete a link without deleting the field.
			return DomainRoleInfo.GetElementLinks<CodeBlockHasInputs>(codeBlockInstance, CodeBlockHasInputs.CodeBlockDomainRoleId);
		}
		/// <summary>
		/// Enumerates links to CodeBlockInputField instances along CodeBlockHasInputs.
		/// </summary>
		/// <param name="codeBlockInputFieldInstance">CodeBlockInputField instance to navigate from.</param>
		/// <returns>CodeBlockHasInputs element.</returns>
		[DebuggerStepThrough]
		public static CodeBlockHasInputs GetLinkToCodeBlock(CodeBlockInputField codeBlockInputFieldInstance)
		{
			IList<CodeBlockHasInputs> links = DomainRoleInfo.GetElementLinks<CodeBlockHasInputs>(codeBlockInputFieldInstance, CodeBlockHasInputs.CodeBlockInputFieldDomainRoleId);
			// Field multiplicity is One, so more than one link means the store broke the rule; the
			// assert only fires in debug builds, and release builds fall through and return the
			// first link.
			Debug.Assert(links.Count <= 1, "Multiplicity of CodeBlockInputField not obeyed.");
			// A field not yet attached, or already detached during delete, has no link; callers
			// get null rather than an exception.
			if (links.Count == 0)
			{
				return null;
			}
			return links[0];
		}
		/// <summary>
		/// Enumerates links between a CodeBlock instance and a CodeBlockInputField instance.
		/// </summary>
		/// <param name="source">CodeBlock instance to navigate from.</param>
		/// <param name="target">CodeBlockInputField instance to navigate to.</param>
		/// <returns>ReadOnlyCollection of CodeBlockHasInputs elements.</returns>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<CodeBlockHasInputs> GetLinks(CodeBlock source, CodeBlockInputField target)
		{
			// A fresh list is built so the caller gets a read-only snapshot; later changes to the
			// block's inputs do not show up in the returned collection.
			List<CodeBlockHasInputs> retVal = new List<CodeBlockHasInputs>();
			IList<CodeBlockHasInputs> sourceInstances =
			DomainRoleInfo.GetElementLinks<CodeBlockHasInputs>(
			source,
			CodeBlockHasInputs.CodeBlockDomainRoleId);
			// Scans every input link of the block, so cost grows with the number of inputs. Only
			// the target role is compared, since every link in this list already has source in the
			// block role.
			foreach (CodeBlockHasInputs element in sourceInstances)
			{
				// Calls Equals on target, so a null target throws here once the block has any
				// inputs; with no inputs the loop never runs and an empty collection is returned.
				if (target.Equals(element.CodeBlockInputField))
				{
					retVal.Add(element);
				}
			}
			// Under the One multiplicity of the field role this holds at most one link, but the
			// method still returns a collection to match the usual shape of link queries.
			return retVal.AsReadOnly();
		}
		/// <summary>
		/// Enumerates links between a CodeBlock instance and a CodeBlockInputField instance.
		/// </summary>
		/// <param name="source">CodeBlock instance to navigate from.</param>
		/// <param name="target">CodeBlockInputField instance to navigate to.</param>
		/// <returns>CodeBlockHasInputs element.</returns>
		[DebuggerStepThrough]
		public static CodeBlockHasInputs GetLink(CodeBlock source, CodeBlockInputField target)
		{
			IList<CodeBlockHasInputs> sourceInstances = DomainRoleInfo.GetElementLinks<CodeBlockHasInputs>(source, CodeBlockHasInputs.CodeBlockDomainRoleId);
			foreach (CodeBlockHasInputs element in sourceInstances)
			{
				// Same null rule as GetLinks: a null target throws only if the block has at least
				// one input link.
				if (target.Equals(element.CodeBlockInputField))
				{
					// Returns the first match; under the One multiplicity of the field role there
					// can be no second link to the same field.
					return element;
				}
			}
			// Null means this field is not an input of this block, though it may belong to another
			// block or be unattached.
			return null;
		}
		#endregion
	}

	/// <summary>
	/// DomainClass CodeBlockHasOutputs.
	/// </summary>
	[DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlockHasOutputs.DisplayName", typeof(DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.CodeBlockHasOutputs.Description", typeof(DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainObjectId("d4b7c3e2-5d74-4367-9508-73440e8092ec")]
	[DomainModelOwner(typeof(DataFlowDomainModel))]
	[DomainRelationship(IsEmbedding = true)]
	[CLSCompliant(true)]
	public class CodeBlockHasOutputs : ElementLink
	{
		#region Constructor, domain properties and domain roles
		
		/// <summary>
		/// CodeBlockHasOutputs domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xd4b7c3e2, 0x5d74, 0x4367, 0x95, 0x08, 0x73, 0x44, 0x0e, 0x80, 0x92, 0xec);
		/// <summary>
		/// CodeBlockDomainRole domain role Id.
		/// </summary>
		public static readonly Guid CodeBlockDomainRoleId = new Guid(0xe7855956, 0xcf65, 0x4903, 0xa2, 0x7f, 0x51, 0xf2, 0x40, 0xf0, 0x2d, 0x0d);
		/// <summary>
		/// CodeBlockOutputFieldDomainRole domain role Id.
		/// </summary>
		public static readonly Guid CodeBlockOutputFieldDomainRoleId = new Guid(0x080667c2, 0x7176, 0x4634, 0x8e, 0x94, 0x55, 0x2b, 0x14, 0x3a, 0x74, 0xc2);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="source">Source domain role instance.</param>
		/// <param name="target">Target domain role instance.</param>
		public CodeBlockHasOutputs(CodeBlock source, CodeBlockOutputField target)
			: base(source != null ? source.Partition : null,
				new RoleAssignment(CodeBlockDomainRoleId, source),
				new RoleAssignment(CodeBlockOutputFieldDomainRoleId, target))
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store containing the element.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public CodeBlockHasOutputs(Store store, params RoleAssignment[] roleAssignments)
			: base(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the element is created.</param>
		public CodeBlockHasOutputs(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public CodeBlockHasOutputs(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the element is created.</param>
		public CodeBlockHasOutputs(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// DomainRole CodeBlock.
		/// </summary>
		[DomainObjectId("e7855956-cf65-4903-a27f-51f240f02d0d")]
		[DomainRole(DomainRoleOrder.Source, Multiplicity = Multiplicity.ZeroMany, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, PropertyName = "Outputs", PropertyDisplayNameKey = "ValraLix.Flow.DataFlow.CodeBlockHasOutputs/CodeBlock.PropertyDisplayName")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlockHasOutputs/CodeBlock.DisplayName", typeof(DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.CodeBlockHasOutputs/CodeBlock.Description", typeof(DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual CodeBlock CodeBlock
		{
			[DebuggerStepThrough]
			get
			{
				// The cast throws InvalidCastException if the block role holds an element that is
				// not a CodeBlock.
				return (CodeBlock)DomainRoleInfo.GetRolePlayer(this, CodeBlockDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Reassigning the block role changes which block embeds the output field and is
				// deleted with it.
				DomainRoleInfo.SetRolePlayer(this, CodeBlockDomainRoleId, value);
			}
		}
		/// <summary>
		/// Pseudo property CodeBlock
		/// Pseudo role CodeBlock
		/// </summary>
		[DebuggerStepThrough]
		public static CodeBlock GetCodeBlock(CodeBlockOutputField element)
		{
			// The as cast yields null when the output field has no owning block.
			return DomainRoleInfo.GetLinkedElement(element, CodeBlockOutputFieldDomainRoleId) as CodeBlock;
		}
		/// <summary>
		/// Pseudo property CodeBlock
		/// Pseudo role CodeBlock
		/// </summary>
		[DebuggerStepThrough]
		public static void SetCodeBlock(CodeBlockOutputField element, CodeBlock newCodeBlock)
		{
			// Moves the output field to newCodeBlock by relinking its single owning link.
			DomainRoleInfo.SetLinkedElement(element, CodeBlockOutputFieldDomainRoleId, newCodeBlock);
		}
		/// <summary>
		/// DomainRole CodeBlockOutputField.
		/// </summary>
		[DomainObjectId("080667c2-7176-4634-8e94-552b143a74c2")]
		[DomainRole(DomainRoleOrder.Target, Multiplicity = Multiplicity.One, PropagatesCopy = PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, PropagatesDelete = true, PropertyName = "CodeBlock", PropertyDisplayNameKey = "ValraLix.Flow.DataFlow.CodeBlockHasOutputs/CodeBlockOutputField.PropertyDisplayName")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.CodeBlockHasOutputs/CodeBlockOutputField.DisplayName", typeof(DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.CodeBlockHasOutputs/CodeBlockOutputField.Description", typeof(DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public virtual CodeBlockOutputField CodeBlockOutputField
		{
			[DebuggerStepThrough]
			get
			{
				// Deleting the block deletes this output field, because the field role sets
				// PropagatesDelete.
				return (CodeBlockOutputField)DomainRoleInfo.GetRolePlayer(this, CodeBlockOutputFieldDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Copying the output field copies this link and its block, as the field role sets
				// PropagatesCopyToLinkAndOppositeRolePlayer.
				DomainRoleInfo.SetRolePlayer(this, CodeBlockOutputFieldDomainRoleId, value);
			}
		}
		/// <summary>
		/// Pseudo property Outputs
		/// Pseudo role Outputs
		/// </summary>
		[DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<CodeBlockOutputField> GetOutputs(CodeBlock element)
		{
			// Returns a live collection over the block's output links; changes through it create
			// or delete links and need a store transaction.
			return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<CodeBlockOutputField>, CodeBlockOutputField>(element, CodeBlockDomainRoleId);
		}
		/// <summary>
		/// Enumerates links to CodeBlock instances along CodeBlockHasOutputs.
		/// </summary>
		/// <param name="codeBlockInstance">CodeBlock instance to navigate from.</param>
		/// <returns>ReadOnlyCollection of CodeBlockHasOutputs elements.</returns>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<CodeBlockHasOutputs> GetLinksToOutputs(CodeBlock codeBlockInstance)
		{
			// Returns the links rather than the fields, so callers can reach the link elements
			// directly.
			return DomainRoleInfo.GetElementLinks<CodeBlockHasOutputs>(codeBlockInstance, CodeBlockHasOutputs.CodeBlockDomainRoleId);
		}
		/// <summary>
		/// Enumerates links to CodeBlockOutputField instances along CodeBlockHasOutputs.
		/// </summary>
		/// <param name="codeBlockOutputFieldInstance">CodeBlockOutputField instance to navigate from.</param>
		/// <returns>CodeBlockHasOutputs element.</returns>
		[DebuggerStepThrough]
		public static CodeBlockHasOutputs GetLinkToCodeBlock(CodeBlockOutputField codeBlockOutputFieldInstance)
		{
			IList<CodeBlockHasOutputs> links = DomainRoleInfo.GetElementLinks<CodeBlockHasOutputs>(codeBlockOutputFieldInstance, CodeBlockHasOutputs.CodeBlockOutputFieldDomainRoleId);
			// Field multiplicity is One, so more than one link means the store broke the rule; the
			// assert only fires in debug builds, and release builds fall through and return the
			// first link.
			Debug.Assert(links.Count <= 1, "Multiplicity of CodeBlockOutputField not obeyed.");
			// A field with no block link yields null instead of an exception.
			if (links.Count == 0)
			{
				return null;
			}
			return links[0];
		}
		/// <summary>
		/// Enumerates links between a CodeBlock instance and a CodeBlockOutputField instance.
		/// </summary>
		/// <param name="source">CodeBlock instance to navigate from.</param>
		/// <param name="target">CodeBlockOutputField instance to navigate to.</param>
		/// <returns>ReadOnlyCollection of CodeBlockHasOutputs elements.</returns>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<CodeBlockHasOutputs> GetLinks(CodeBlock source, CodeBlockOutputField target)
		{
			// A fresh list is built, so the result is a snapshot that does not follow later
			// changes.
			List<CodeBlockHasOutputs> retVal = new List<CodeBlockHasOutputs>();
			IList<CodeBlockHasOutputs> sourceInstances =
			DomainRoleInfo.GetElementLinks<CodeBlockHasOutputs>(
			source,
			CodeBlockHasOutputs.CodeBlockDomainRoleId);
			// Scans every output link of the block, so cost grows with the number of outputs.
			foreach (CodeBlockHasOutputs element in sourceInstances)
			{
				// Calls Equals on target, so a null target throws once the block has any outputs;
				// with none, an empty collection comes back.
				if (target.Equals(element.CodeBlockOutputField))
				{
					retVal.Add(element);
				}
			}
			return retVal.AsReadOnly();
		}
		/// <summary>
		/// Enumerates links between a CodeBlock instance and a CodeBlockOutputField instance.
		/// </summary>
		/// <param name="source">CodeBlock instance to navigate from.</param>
		/// <param name="target">CodeBlockOutputField instance to navigate to.</param>
		/// <returns>CodeBlockHasOutputs element.</returns>
		[DebuggerStepThrough]
		public static CodeBlockHasOutputs GetLink(CodeBlock source, CodeBlockOutputField target)
		{
			IList<CodeBlockHasOutputs> sourceInstances = DomainRoleInfo.GetElementLinks<CodeBlockHasOutputs>(source, CodeBlockHasOutputs.CodeBlockDomainRoleId);
			foreach (CodeBlockHasOutputs element in sourceInstances)
			{
				// Same null rule as GetLinks: a null target throws only if the block has at least
				// one output link.
				if (target.Equals(element.CodeBlockOutputField))
				{
					return element;
				}
			}
			// Null means this field is not an output of this block.
			return null;
		}
		#endregion
	}
}
