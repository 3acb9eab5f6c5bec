using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.ViewModels;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// This class gives the value that will be displayed in the <see cref="SortPickerView"/>.
    /// </summary>
    public class PickerItem : NotifyBase
    {
        /// <summary>
        /// Cached after the first read and never reset, so later changes to LookupText or
        /// DefaultText do not change what the picker shows.
        /// </summary>
        private string _displayText;
        
        /// <summary>
        /// The enum value of what the item will represent once selected in the Picker
        /// </summary>
        public ResultSortOption SortOption { get; set; }
        
        /// <summary>
        /// The translation string that will be used as the first argument to the
        /// Translation.Get function
        /// </summary>
        public string LookupText { get; set; }
        
        /// <summary>
        /// The default value passed into the Translation.Get if the
        /// LookupText doesn't have a translation
        /// </summary>
        public string DefaultText { get; set; }
        
        /// <summary>
        /// Invokes the translation to build the string to be displayed in the picker item
        /// </summary>
        /// <returns>The translated value of the LookupText</returns>
        public string DisplayText
        {
            get
            {
                // Null marks "not yet computed"; an empty result is cached too and not recomputed.
                if (_displayText == null)
                {
                    // With no lookup key the translator is skipped and DefaultText is used as is,
                    // falling back to an empty string so the picker never gets null from this
                    // branch.
                    if (string.IsNullOrEmpty(LookupText))
                    {
                        _displayText = DefaultText ?? string.Empty;
                    }
                    else
                    {
                        _displayText = Translate.GetTranslation(LookupText, DefaultText);
                    }
                }
                return _displayText;
            }
        }
    }
}
