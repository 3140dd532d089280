using System.Collections.Generic;
using System.Linq;
using ValraLix.Dsl.Graphs;

namespace ValraLix.Flow.DataFlow.Graphs
{
	/// <summary>
	/// A graph which edges are defined by the attributes 'referenced from' and 'references' of FlowElements.
	/// </summary>
	/// <remarks>
	/// Internally the graph is build using the LINQ to JaDAL querys to determine the childs of an FlowElement.
	/// The Graph is NOT build completly in advance.
	/// </remarks>
	public class DataFlowGraph : Graph<
		FlowElement,
		FlowElementReferencesTargetFlowElements>
	{
		/// <summary>
		/// This is the caller's list itself, not a copy, when the IList constructor is used, so
		/// RemoveVertice changes that list.
		/// </summary>
		private IList<FlowElement> vertices;
		
		/// <summary>
		/// Creates an instance of DataFlowGraph using all FlowElements in the FlowBase.
		/// </summary>
		/// <param name="flow">The base of FlowElements used to build the graph.</param>
		public DataFlowGraph(FlowBase flow)
		{
			// The elements are copied once here, so elements added to the flow later are not
			// vertices of this graph.
			vertices = flow.FlowElements.ToList();
		}
		
		/// <summary>
		/// Creates an instance of DataFlowGraph using a list of FlowElements as Vertices.
		/// </summary>
		/// <param name="vertices">The FlowElements used as vertices.</param>
		public DataFlowGraph(IList<FlowElement> vertices)
		{
			this.vertices = vertices;
		}
		
		/// <summary>
		/// Returns all FlowElements in the FlowBase.
		/// </summary>
		/// <returns>All FlowElements in the FlowBase given to the Constructor.</returns>
		public override IEnumerable<FlowElement> Vertices()
		{
			return this.vertices;
		}
		
		/// <summary>
		/// Gets all target FlowElements of a FlowElement that are vertices of this graph.
		/// </summary>
		/// <param name="v">A FlowElement</param>
		/// <returns>The referenced FlowElements contained in this graph.</returns>
		public override IEnumerable<FlowElement> Children(FlowElement v)
		{
			// Edges leading to elements outside the vertex list are dropped. The Contains check is
			// linear, so each call costs O(children × vertices).
			return v.TargetFlowElements.Where(a => Vertices().Contains(a));
		}
		
		/// <summary>
		/// Return always 'true' because the references between FlowElements are directed.
		/// </summary>
		public override bool IsDirected
		{
			get{ return true; }
		}
		
		/// <summary>
		/// Removes a FlowElements from the vertices list of this graph.
		/// </summary>
		/// <param name="toRemove">A FlowElement</param>
		public void RemoveVertice(FlowElement toRemove)
		{
			if(toRemove == null)
				return;
			
			// Removing an element that is not in the list does nothing.
			vertices.Remove(toRemove);
		}
	}
}
