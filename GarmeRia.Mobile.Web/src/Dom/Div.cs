/*
 * A div element whose attribute map and child list can be edited directly.
 */
using System.Collections.Generic;

namespace GarmeRia.Mobile.Web.Dom
{
    public class Div : Tag
    {
        public Dictionary<string, string> Attrs { get { return _attrs; } }
        public IList<INode> Nodes { get { return _nodes; } }

        public Div() : base("div") { }
    }
}
