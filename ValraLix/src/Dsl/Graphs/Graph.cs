/*
 * Abstract base for a graph whose subclasses supply the vertex list, the children of each vertex
 * and whether the edges are directed.
 */
using System.Collections.Generic;

namespace ValraLix.Dsl.Graphs
{
    public abstract class Graph<V, E>
    {
        #region Constructor
        protected Graph()
        {
        }
        #endregion

        #region Vertex methods
        public abstract IEnumerable<V> Vertices();
        public abstract IEnumerable<V> Children(V v);
        #endregion

        #region Edge Methods
        public abstract bool IsDirected
        {
            get;
        }
        #endregion


    }
}
