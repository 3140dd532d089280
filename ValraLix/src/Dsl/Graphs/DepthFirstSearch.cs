/*
 * Runs one depth-first search over the whole graph, inside the constructor, and keeps the results
 * in lists. Each vertex starts white, turns gray while its children are visited, and turns black
 * when finished; it is then appended to Order, so Order is post-order. Each visit that starts from
 * a still-white vertex collects the vertices it reaches into one set. A set is also added to
 * ConnectedCircleComponents when a cycle edge was met during its visit.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValraLix.Dsl.Graphs
{
    public class DepthFirstSearch<V, E> where V : class
    {
        private enum VertexColor { white, gray, black }


        private readonly Graph<V, E> graph;
        private readonly Dictionary<V, VertexColor> colors;

        public IList<V> Order { get; private set; }
        public IList<HashSet<V>> ConnectedComponents { get; private set; }
        public IList<HashSet<V>> ConnectedCircleComponents { get; private set; }
        public IList<V> Circles { get; private set; }


        public DepthFirstSearch(Graph<V, E> graph)
        {
            this.graph = graph;
            colors = new Dictionary<V, VertexColor>();
            Order = new List<V>();
            ConnectedComponents = new List<HashSet<V>>();
            ConnectedCircleComponents = new List<HashSet<V>>();
            Circles = new List<V>();

            Dfs();
        }

        private void Dfs()
        {
            // Dictionary.Add throws if Vertices() yields the same vertex twice.
            foreach (var u in graph.Vertices())
                colors.Add(u, VertexColor.white);

            foreach (var u in graph.Vertices())
                if (colors[u] == VertexColor.white)
                {
                    var cycleDetected = false;
                    var currentComponent = new HashSet<V>();
                    // cycleDetected is passed by ref so that any recursion depth can flag the
                    // current start vertex's set.
                    Dfs_Visit(u, currentComponent, ref cycleDetected);
                    ConnectedComponents.Add(currentComponent);
                    if (cycleDetected)
                        ConnectedCircleComponents.Add(currentComponent);
                }
        }

        private void Dfs_Visit(V u, HashSet<V> currentComponent, ref bool cycleDetected)
        {
            colors[u] = VertexColor.gray;
            currentComponent.Add(u);
            foreach (var child in graph.Children(u))
            {
                if (colors[child] == VertexColor.white)
                {
                    Dfs_Visit(child, currentComponent, ref cycleDetected);
                }
                else if ((colors[child] == VertexColor.gray && graph.IsDirected) ||
                         (colors[child] == VertexColor.black && !graph.IsDirected))
                {
                    // In a directed graph a gray child is an ancestor still being visited, so the
                    // edge closes a cycle. In an undirected graph gray children, including the
                    // parent, are skipped, and the cycle shows when a vertex reaches a child
                    // finished through another path. For a-b-c-a, a visits b, b visits c, and a
                    // later finds c black.
                    cycleDetected = true;
                    Circles.Add(child);
                }
            }
            colors[u] = VertexColor.black;
            // When no cycle was found, reversing this post-order gives a topological order of a
            // directed graph.
            Order.Add(u);
        }

        public HashSet<V> FindConnectedComponent(V element)
        {
            foreach (var c in ConnectedComponents)
                if (c.Contains(element))
                    return c;
            // Null when the element was never visited.
            return null;
        }


        public IEnumerable<V> ReverseOrder
        {
            get { return Order.Reverse(); }
        }

        public bool CycleDetected
        {
            get { return ConnectedCircleComponents.Count > 0; }
        }
    }
}
