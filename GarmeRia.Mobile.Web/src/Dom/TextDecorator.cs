/*
 * Inline formatting elements (b, i, p) wrapping child nodes. They always render with an explicit
 * closing tag, at indent zero and without newlines. The element and all its children therefore
 * stay on one line, whatever the caller passes.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
    public class TextDecorator : Tag
    {
        public IList<INode> Nodes { get { return _nodes; } }

        /// <summary>
        /// The given nodes are copied into the child list, so later changes to the passed list are
        /// not seen.
        /// </summary>
        public TextDecorator(string name, IList<INode> nodes) : base(name)
        {
            _tagMode = TagMode.OpenClose;
            if(nodes != null)
            {
                _nodes.AddRange(nodes);
            }
        }

        public override async Task AppendToStringBuilder(StringBuilder sb, int tabs = 0, bool newLine = true)
        {
            await base.AppendToStringBuilder(sb, 0, false);
        }
    }

    public class Bold : TextDecorator
    {
        public Bold(IList<INode> nodes = null) : base("b", nodes) { }
    }

    public class Italic : TextDecorator
    {
        public Italic(IList<INode> nodes = null) : base("i", nodes) { }
    }

    public class Paragraph : TextDecorator
    {
        public Paragraph(IList<INode> nodes = null) : base("p", nodes) { }
    }
}
