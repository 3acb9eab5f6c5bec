/*
 * A meta element exposing its attribute map for direct editing.
 */
using System.Collections.Generic;

namespace GarmeRia.Mobile.Web.Dom
{
    public class Meta : Tag
    {
        public Dictionary<string, string> Attrs { get { return _attrs; } }

        public Meta() : base("meta") {}
    }
}
