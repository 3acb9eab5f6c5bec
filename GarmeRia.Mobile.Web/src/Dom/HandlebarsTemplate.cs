/*
 * A script element that carries a Handlebars template. The constructor fixes the id and type
 * attributes and forces an explicit closing tag. Body keeps at most one RawData child, so the
 * template text is written verbatim, without indent, inside the script.
 */
namespace GarmeRia.Mobile.Web.Dom
{
    public class HandlebarsTemplate : Tag
    {
        private RawData _dataNode;

        public HandlebarsTemplate(string id) : base("script")
        {
            _tagMode = TagMode.OpenClose;
            _attrs.Add("id", id);
            _attrs.Add("type", "text/x-handlebars-template");
        }

        public string Body
        {
            get
            {
                if(_dataNode != null)
                {
                    return _dataNode.Data;
                }
                return null;
            }
            set
            {
                // Null removes the RawData child and leaves an empty script element; any other
                // value creates that child once and then updates it in place.
                if(value == null)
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
