/*
 * A script element whose ID and Src map to Tag attributes and whose inline Body maps to a single
 * RawData child. OpenClose mode keeps an explicit closing tag even with no body, as HTML requires
 * for script.
 */
using System.Collections.Generic;

namespace GarmeRia.Mobile.Web.Dom
{
    public class JavaScript : Tag
    {
        const string ID_KEY = "id";
        const string SRC_KEY = "src";

        private RawData _dataNode;

        public JavaScript() : base("script")
        {
            _tagMode = TagMode.OpenClose;
        }

        public string ID
        {
            get
            {
                return GetAttribute(ID_KEY);
            }
            set
            {
                // ID does not replace: setting "a" then "b" yields "a,b", and an empty value
                // leaves the current one.
                SetAttribute(ID_KEY, value);
            }
        }

        public string Src
        {
            get
            {
                return GetAttribute(SRC_KEY);
            }
            set
            {
                // Src replaces any existing value, and a null or empty value removes it.
                SetAttribute(SRC_KEY, value, true);
            }
        }

        public string Body
        {
            get
            {
                if (_dataNode != null)
                {
                    return _dataNode.Data;
                }
                return null;
            }
            set
            {
                // Null drops the body node; any other value creates it once and then updates it in
                // place.
                if (value == null)
                {
                    if (_dataNode != null)
                    {
                        _nodes.Remove(_dataNode);
                        _dataNode = null;
                    }
                }
                else
                {
                    if (_dataNode == null)
                    {
                        _dataNode = new RawData();
                        _nodes.Add(_dataNode);
                    }
                    _dataNode.Data = value;
                }
            }
        }
    }
}
