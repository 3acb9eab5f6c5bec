/*
 * Pairs a tag string with a command parameter and reads attribute values out of the tag text with
 * a case-insensitive pattern.
 */
using System.Text.RegularExpressions;

namespace GarmeRia.UI.Common.Components
{
    public class LinkData
    {
        public string Tag { get; }
        public object LinkCommandParameter { get; }

        public LinkData(string tag, object linkCommandParameter)
        {
            Tag = tag;
            LinkCommandParameter = linkCommandParameter;
        }

        /// <summary>
        /// For the tag `&lt;a href="x"&gt;` and the attribute "href", the match is `href="x"`.
        /// Removing length + 2 characters drops the name, the equals sign and the opening quote,
        /// which leaves `x"`. The trailing quote is then removed, giving x. The result is null if
        /// the tag is empty or nothing matches.
        /// </summary>
        public string GetAttributeValue(string attribute)
        {
            string value = null;

            if (!string.IsNullOrEmpty(Tag))
            {
                // The lazy `.*?` stops at the first closing quote, and only the first match in the
                // tag is used.
                Regex checkAttribute = new Regex($"{attribute}=\".*?\"", RegexOptions.IgnoreCase);

                Match matchAttribute = checkAttribute.Match(Tag);
                if (matchAttribute.Success)
                {
                    value = matchAttribute.Value.Remove(0, attribute.Length + 2);
                    value = value.Remove(value.Length - 1);
                    return value;
                }
            }

            return value;
        }
    }
}
