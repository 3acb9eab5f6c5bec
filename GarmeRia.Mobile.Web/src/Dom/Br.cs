/*
 * A br element with no attributes or children, rendered by Tag.
 */
namespace GarmeRia.Mobile.Web.Dom
{
    public class Br : Tag
    {
        public Br() : base("br") { }
    }
}
