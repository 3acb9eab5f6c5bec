using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using GarmeRia.Core.Models;

namespace GarmeRia.Core.Extensions
{
    /// <summary>
    /// Extension helpers for phone numbers, masking, HTML stripping, path and address splitting,
    /// casing and e-mail checks.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Builds the number as digits without a leading plus, e.g. "0721" with code "40" gives
        /// "40721".
        /// </summary>
        public static string BuildPhoneNumber(this string localNumber, CountryCodeInfo countryCodeInfo)
        {
            // Empty or missing input is logged and yields "" instead of throwing, so callers must
            // check for an empty result.
            if (string.IsNullOrEmpty(localNumber) || countryCodeInfo == null)
            {
                var errorMessage = "Calling BuildPhoneNumber with a null or empty parameters. localNumber:" + localNumber + ", countryCodeInfo:" + countryCodeInfo?.ToString();
                var ex = new ArgumentNullException(errorMessage);
                Log.Error(errorMessage, ex);

                return "";
            }

            localNumber = localNumber.Trim();

            var countryCode = countryCodeInfo?.CountryCode;

            var formattedPhoneBuilder = new StringBuilder();

            // A number already starting with "+" is taken as international and the country code is
            // not added.
            if (localNumber.StartsWith("+"))
            {
                formattedPhoneBuilder.Append(localNumber.Trim('+'));
            }
            else
            {
                formattedPhoneBuilder.Append(countryCode);

                // For these two codes the local number is appended with its leading zeros kept.
                if ("225".Equals(countryCode) || "242".Equals(countryCode)) // special case for Cote D'Ivoire and Congo - 225 & 242
                {
                    formattedPhoneBuilder.Append(localNumber);
                }
                else
                {
                    // Every leading zero is dropped, not just one, so "00721" with "40" also gives
                    // "40721".
                    string formattedLocalNumber = localNumber.TrimStart('0');
                    formattedPhoneBuilder.Append(formattedLocalNumber);
                }
            }

            return formattedPhoneBuilder.ToString();
        }

        /// <summary>
        /// Returns the same string with all but the last X characters replaced by a certain char. E.g. "test" with X=3 and repacementChar="-" results in "-est"
        /// </summary>
        /// <param name="src">The source string</param>
        /// <param name="numbersToShow">The amount of characters to show from the right end</param>
        /// <param name="replacementChar">The replacementCharacter</param>
        /// <returns>The source string with replaced characters.</returns>
        public static string HideAllButLast(this string src, int numbersToShow, char replacementChar = '-')
        {
            // Zero is accepted and masks the whole string.
            if (numbersToShow < 0)
            {
                throw new ArgumentException(string.Format("{0} needs to be greater than 0 but is {1}", nameof(numbersToShow), numbersToShow));
            }

            var srcLength = src.Length;

            // Strings no longer than the shown count come back unmasked. A null source throws
            // here.
            if (srcLength <= numbersToShow)
            {
                return src;
            }

            var returnValue = "";

            for (int i = 0; i < srcLength - numbersToShow; i++)
            {
                returnValue += replacementChar;
            }

            // E.g. "test" with three shown: one replacement char, then "est".
            var indexToCutOff = srcLength - numbersToShow;
            returnValue += src.Substring(indexToCutOff, numbersToShow);

            return returnValue;
        }

        /// <summary>
        /// Removes html tags and set decode.
        /// </summary>
        /// <param name="str">String text to remove html tags and decode.</param>
        /// <returns>Returns removed html tags and decoded string.</returns>
        private static Regex tagIdentifier = new Regex("<.*?>");
        /// <summary>
        /// Decodes entities before stripping, so encoded tags such as "&amp;lt;b&amp;gt;" are
        /// removed too.
        /// </summary>
        public static string RemoveHtmlCoding(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            var decodedString = HttpUtility.HtmlDecode(str);

            return tagIdentifier.Replace(decodedString, string.Empty).Trim();

        }

        /// <summary>
        /// Hours are the floored total, so one day and two hours gives "26:x". Minutes are not
        /// zero-padded, so 1h5m gives "1:5".
        /// </summary>
        public static string ToHumanReadableHoursAndMinutes(this TimeSpan t)
        {
            // Format TimeSpan to human readable h:m
            int hoursInt = (int)Math.Floor(t.TotalHours);
            int minutesInt = t.Minutes;

            return string.Format("{0}:{1}", hoursInt, minutesInt);
        }

        /// <summary>
        /// Returns the directory part with its trailing separator, then the file name. The two
        /// parts always concatenate back to the input.
        /// </summary>
        public static Tuple<string, string> SplitPathAndFile(this string fullPath)
        {
            string fileName = Path.GetFileName(fullPath);
            return new Tuple<string, string>(
                fullPath.Substring(0, fullPath.Length - fileName.Length), fileName);
        }

        /// <summary>
        /// Takes the last "/" segment, then drops any query string, e.g. "a/b.png?x=1" gives
        /// "b.png".
        /// </summary>
        public static string GetUrlFileName(this string url)
        {
            string returnValue = url;
            returnValue = url.Split('/').LastOrDefault() ?? returnValue;
            returnValue = returnValue?.Split('?')?.FirstOrDefault() ?? returnValue;

            return returnValue;
        }

        /// <summary>
        /// Converts the specified text to camel-case
        /// </summary>
        /// <param name="text">The string to convert in camel case</param>
        /// <param name="initialLowerCase">Optional bool with default value equal to true. When true, the returned string will have the first letter in lower-case</param>
        /// <returns>The string in camel-case representation</returns>
        private static Regex camelCaseRegex = new Regex("[\\W_]+");
        public static string ToCamelCase(this string text, bool initialLowerCase = true)
        {
            if (string.IsNullOrEmpty(text)) return text;
            // Runs of non-word characters and underscores become single spaces before title-casing
            // joins the words.
            text = camelCaseRegex.Replace(text, " ");

            string returnValue = text.ToTitleCase().Replace(" ", "");
            if (initialLowerCase)
            {
                // If the text held only separators, the result is empty and indexing the first
                // character throws.
                return string.Format("{0}{1}", char.ToLower(returnValue[0]), returnValue.Substring(1));
            }

            return returnValue;
        }

        /// <summary>
        /// Converts the specified text to title-case
        /// </summary>
        /// <param name="text">The string to transform in title-case</param>
        /// <returns>The string in title-case representation</returns>
        public static string ToTitleCase(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;

            // Splits on the same separators, so separators come back as single spaces.
            string[] subTexts = camelCaseRegex.Split(text);

            for (int i = 0; i < subTexts.Length; i++)
            {
                // Empty pieces from leading or trailing separators are kept and still joined with
                // spaces.
                if (subTexts[i].Length == 0) continue;

                char firstCharUpper = char.ToUpper(subTexts[i][0]);
                string rest = "";

                if (subTexts[i].Length > 1)
                {
                    rest = subTexts[i].Substring(1);
                }

                subTexts[i] = string.Format("{0}{1}", firstCharUpper, rest);
            }

            return string.Join(" ", subTexts);
        }


        public static bool IsEmail(this string email)
        {
            if (string.IsNullOrEmpty(email))
                return false;

            // Builds the regex lazily once, with double-checked locking so concurrent first calls
            // build it only once.
            if (_validEmailRegex == null)
            {
                lock (_validEmailRegexLock)
                {
                    if (_validEmailRegex == null)
                    {
                        _validEmailRegex = CreateValidEmailRegex();
                    }
                }
            }

            return _validEmailRegex.IsMatch(email);
        }

        /*********************************************************************
        * http://msdn.microsoft.com/en-us/library/01escwtf.aspx
        * 
        * Email Format:
        * local-part@domain
        * 
        * local-part Format:
        * dot-atom
        * quoted-string
        * dot-atom "." quoted-string
        * quoted-string "." dot-atom
        * 
        * dot-atom Format:
        * 1*atext *("." 1*atext)
        * 
        * quoted-string Format:
        * DQUOTE *(qcontent / lwsp / obs-qp) DQUOTE
        * 
        * Domain:
        * sub-domain
        * sub-domain "." domain
        * 
        * sub-domain:
        * Letter
        * Let-dig
        * Letter Ldh-str Let-dig
        * 
        *******************************************************************/

        private static Regex CreateValidEmailRegex()
        {
            // Local part is either quoted or dot-atom with no leading, trailing or doubled dots.
            // Domain needs a dot and a letters-only last label.
            string validEmailPattern = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|"
                                     + @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)"
                                     + @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";

            return new Regex(validEmailPattern, RegexOptions.IgnoreCase);
        }

        private static Regex _validEmailRegex = null;
        private static readonly object _validEmailRegexLock = new object();
    }
}
