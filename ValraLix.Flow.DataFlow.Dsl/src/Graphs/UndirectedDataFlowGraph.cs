/*
 * Builds an undirected view of a flow's graph: a vertex's neighbours are its targets and sources
 * together, filtered to the graph's vertices, and IsDirected reports false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValraLix.VsxTools;

namespace ValraLix.Flow.DataFlow.Graphs
{
    public class UndirectedDataFlowGraph : DataFlowGraph
    {


        public UndirectedDataFlowGraph(FlowBase flow)
            : base(flow)
        {

        }

        public override IEnumerable<FlowElement> Children(FlowElement v)
        {
            // Union lists an element that is both source and target only once; Vertices() is
            // called again for each candidate element.
            return v.TargetFlowElements.Union(v.SourceFlowElements).Where(flowElement => this.Vertices().Contains(flowElement));
        }

        public override bool IsDirected
        {
            get { return false; }
        }
    }
}
