/*
 * Base for elements: it holds a name, an attribute map and child nodes, and writes them as markup.
 * AppendToStringBuilder writes the opening part, then TagMode picks the ending. The ending is
 * either self-closing, an explicit close with children one level deeper, or an automatic choice
 * based on whether there are children. Subclasses set attributes through the dictionary directly
 * or through SetAttribute, whose replace flag decides between replacing a value and comma-joining
 * it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
    public abstract class Tag : INode
    {
        protected readonly string _name;
        protected TagMode _tagMode;

        protected Dictionary<string, string> _attrs = new Dictionary<string, string>();
        protected List<INode> _nodes = new List<INode>();

        public Tag(string name)
        {
            _name = name;
        }

        public virtual async Task AppendToStringBuilder(StringBuilder sb, int tabs = 0, bool newLine = true)
        {
            await Task.Delay(0);
            if (newLine)
            {
                sb.NewLine(tabs);
            }
            // Every attribute is followed by a space, so a link with rel "icon" renders in
            // self-closing form as <link rel="icon" />.
            sb.Append("<").Append(_name).Append(" ");
            foreach(var kvp in _attrs)
            {
                sb.Append(kvp.Key).Append("=\"").Append(kvp.Value).Append("\" ");
            }
            switch(_tagMode)
            {
                case TagMode.Single:
                    CloseTagSingle(sb);
                    break;
                case TagMode.OpenClose:
                    await CloseTagOpenClose(sb, tabs, newLine);
                    break;
                case TagMode.Auto:
                // Auto and any unlisted mode self-close when there are no children, and write an
                // explicit close otherwise.
                default:
                    if (_nodes.Count == 0)
                    {
                        CloseTagSingle(sb);
                    }
                    else
                    {
                        await CloseTagOpenClose(sb, tabs, newLine);
                    }
                    break;
            }
        }
        private void CloseTagSingle(StringBuilder sb)
        {
            sb.Append("/>");
        }
        private async Task CloseTagOpenClose(StringBuilder sb, int tabs, bool newLine)
        {
            sb.Append(">");
            foreach (INode node in _nodes)
            {
                // Children go one indent deeper and inherit newLine, so a parent rendered inline
                // keeps its children inline too.
                await sb.AppendNode(node, tabs + 1, newLine);
            }
            // The closing tag gets its own line at the parent's indent only in newline mode.
            if(newLine)
            {
                sb.NewLine(tabs);
            }
            sb.Append("</").Append(_name).Append(">");
        }

        /// <summary>
        /// Returns null when the attribute is absent.
        /// </summary>
        protected string GetAttribute(string key)
        {
            if (_attrs.ContainsKey(key))
            {
                return _attrs[key];
            }
            return null;
        }

        protected void RemoveAttribute(string key)
        {
            if (_attrs.ContainsKey(key))
            {
                _attrs.Remove(key);
            }
        }

        /// <summary>
        /// If the key is absent, only a non-empty value is added. If it is present and replace is
        /// set, the old value is removed and re-added only when non-empty, so an empty value
        /// deletes it. If it is present without replace, a non-empty value is comma-joined, so "a"
        /// then "b" gives "a,b", and an empty value changes nothing.
        /// </summary>
        protected void SetAttribute(string key, string value, bool replace = false)
        {
            if (!_attrs.ContainsKey(key))
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _attrs.Add(key, value);
                }
            }
            else if (replace)
            {
                _attrs.Remove(key);
                if (!string.IsNullOrEmpty(value))
                {
                    _attrs.Add(key, value);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(value))
                {
                    var newValue = _attrs[key] + "," + value;
                    _attrs.Remove(key);
                    _attrs.Add(key, newValue);
                }
            }
        }
    }
}
