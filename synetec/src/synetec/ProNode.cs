/*
 * A place-name tree node holding its text and a child list that starts empty.
 */
using System.Collections.Generic;

namespace synetec
{
    /// <summary>
    /// 地名树的节点
    /// </summary>
    public class ProNode
    {
        public string Text { get; set; }

        public List<ProNode> Nodes { get; set; } = new List<ProNode>();
    }
}
