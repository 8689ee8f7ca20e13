/*
 * Marks a field or property holding a graph's node list; StartNode names the member that holds the
 * entry node.
 */
using System;

namespace NodeInspector
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class GraphAttribute : Attribute
    {
        public string StartNode;

        public GraphAttribute() : this(string.Empty)
        {
        }

        public GraphAttribute(string StartNode)
        {
            this.StartNode = StartNode;
        }
    }
}
