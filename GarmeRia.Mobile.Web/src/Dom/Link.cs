/*
 * A link element whose rel, type and href attributes are set through properties. Each setter
 * replaces the old value, and a null or empty value removes the attribute.
 */
using System;

namespace GarmeRia.Mobile.Web.Dom
{
    public class Link : Tag
    {
        public const string REL_KEY = "rel";
        public const string TYPE_KEY = "type";
        public const string HREF_KEY = "href";

        public Link() : base("link") {}

        public string Rel
        {
            get
            {
                return GetAttribute(REL_KEY);
            }
            set
            {
                SetAttribute(REL_KEY, value, true);
            }
        }

        public string Type
        {
            get
            {
                return GetAttribute(TYPE_KEY);
            }
            set
            {
                SetAttribute(TYPE_KEY, value, true);
            }
        }

        public string Href
        {
            get
            {
                return GetAttribute(HREF_KEY);
            }
            set
            {
                SetAttribute(HREF_KEY, value, true);
            }
        }
    }
}
