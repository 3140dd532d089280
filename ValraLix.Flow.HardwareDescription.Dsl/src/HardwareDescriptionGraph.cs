using System;
using System.Collections.Generic;
using System.Linq;

using ValraLix.Dsl.Graphs;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// graph for the main model; a hook for the layout and other algorithms
	/// </summary>
	internal class HardwareDescriptionGraph : Graph<EnableableDomainClass, EnableableRelationship>
	{
		private readonly Partition partition;

		/// <summary>
		/// Constructor <see cref="HardwareDescriptionGraph"/>
		/// </summary>
		public HardwareDescriptionGraph(HardwareDescriptionModel model)
		{
			this.partition = model.Partition;
		}

		/// <summary>
		/// Returns graph vertices, in this case all enableable elements of the partition
		/// </summary>
		public override IEnumerable<EnableableDomainClass> Vertices()
		{
			return partition.ElementDirectory.AllElements.OfType<EnableableDomainClass>();
		}

		/// <summary>
		/// Returns a child vertices. 
		/// </summary>
		public override IEnumerable<EnableableDomainClass> Children(EnableableDomainClass v)
		{
			EnableableShapeMappedDomainClass currentWhileIterating;
			IEnumerable<EnableableRelationship> allIncomingLinksFromSourcesOrFields;
			EnableableRelationship linkSource;
			IEnumerable<EnableableRelationship> allOutgoingLinksToTargetsOrFields;
			EnableableRelationship linkTarget;
			System.Guid linkSourceGuid;


			if(v is EnableableShapeMappedDomainClass)
			{
				currentWhileIterating = (EnableableShapeMappedDomainClass)v;
				// An empty guid selects links attached to the shape itself rather than to one of
				// its fields.
				linkSourceGuid=System.Guid.Empty;
			}
			else if(v is InputField)
			{
				currentWhileIterating = ((InputField)v).Input;
				linkSourceGuid=v.Guid;
			}
			else if(v is OutputField)
			{
				currentWhileIterating = ((OutputField)v).Output;
				linkSourceGuid=v.Guid;
			}
			else
				yield break;


			// Incoming sources and outgoing targets are both yielded because the graph is treated
			// as undirected.
			allIncomingLinksFromSourcesOrFields=EnableableRelationship.GetLinksToSources(currentWhileIterating).Where(l => l.TargetEntry.Equals(linkSourceGuid));
			foreach (var item in allIncomingLinksFromSourcesOrFields)
			{
				linkSource=item;
				yield return linkSource.GetSourceAsFieldOrShape();// a bit confusing: this returns a vertex, not a link to child
			}

			allOutgoingLinksToTargetsOrFields=EnableableRelationship.GetLinksToTargets(currentWhileIterating).Where(l => l.SourceEntry.Equals(linkSourceGuid));
			foreach (var item in allOutgoingLinksToTargetsOrFields)
			{
				linkTarget= item;
				yield return linkTarget.GetTargetAsFieldOrShape();// a bit confusing: this returns a vertex, not a link to child
			}
		}

		// undirected graph
		public override bool IsDirected
		{
			get
			{
				return false;
			}
		}
	}
}
