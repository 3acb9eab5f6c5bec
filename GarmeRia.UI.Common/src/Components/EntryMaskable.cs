/*
 * Hides an entry's text while it has focus and puts it back when focus leaves, unless the user
 * starts typing a replacement. Focus events from the inner entry, which is built again in
 * RecreateEntryObj, are routed to EvaluateTextMask. That method clears or restores the text using
 * the value held in _srcString. IsMasked is a bindable property whose value is also copied into
 * _isMasked.
 */
using GarmeRia.UI.Common.Components;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    public class EntryMaskable : EntryBordered
    {
        public static readonly BindableProperty StartingStringProperty =
          BindableProperty.Create("StartingString", typeof(string), typeof(EntryMaskable), default(string), BindingMode.OneTime, null, StartingStringChanged);

        public static readonly BindableProperty IsMaskedProperty =
          BindableProperty.Create("IsMasked", typeof(bool), typeof(EntryMaskable), default(bool), BindingMode.TwoWay, null, OnIsMakedChanged);
        /// <summary>
        /// Holds the first text value that arrived while the old value was null. It is set only
        /// once.
        /// </summary>
        private string _originalEntry = null;
        private string _srcString;
        private bool _isMasked;

        public EntryMaskable() : base()
        {

            
        }

        protected override void SetNonEntryValues()
        {
            base.SetNonEntryValues();

            // Writes the cached _isMasked back through the bindable property, so the mask state is
            // applied again here.
            IsMasked = _isMasked;
        }

        protected override Entry RecreateEntryObj()
        {
            _entry = base.RecreateEntryObj();

            // Both events share one static handler, which tells focus from unfocus by reading
            // IsFocused.
            _entry.Focused += EntryFocusChanged;
            _entry.Unfocused += EntryFocusChanged;

            return _entry;
        }

        private static void EntryFocusChanged(object sender, FocusEventArgs e)
        {
            bool focused = e.IsFocused;

            Entry entry = sender as Entry;

            // The handler is static, so it finds the owning control through the entry's parent.
            if (entry.Parent is EntryMaskable eM)
            {
                eM.EvaluateTextMask(focused);
            }
        }

        protected override void EvaluateEntryObj()
        {

            EvaluateTextMask(IsFocused);

            base.EvaluateEntryObj();
        }

        protected override void EntryTextChanged(object sender, TextChangedEventArgs eventArgs)
        {

            Entry entry = sender as Entry;

            if (entry.Parent is EntryMaskable)
            {

                // Captures the initial text once, so that the first keystroke can later be told
                // apart from it.
                if (eventArgs?.OldTextValue == null)
                {
                    if (_originalEntry == null)
                    {
                        _originalEntry = eventArgs.NewTextValue;
                    }

                }

                // For example, a masked field is cleared on focus, and the user types "a". The old
                // length is 0 and "a" differs from _originalEntry, so masking switches off and the
                // typed text is not overwritten when focus leaves.
                if (IsMasked && !string.IsNullOrEmpty(eventArgs.NewTextValue) && (eventArgs?.OldTextValue?.Length ?? default(int)) == default(int) && _originalEntry != eventArgs.NewTextValue)
                {
                    IsMasked = false;
                }
            }

            base.EntryTextChanged(sender, eventArgs);
        }

        private static void StartingStringChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryMaskable eM = (EntryMaskable)bindable;

            eM._srcString = (string)newValue;
            // Sets both the restore source and the visible text.
            eM.Text = eM._srcString;

        }


        public bool IsMasked
        {
            get { return (bool)GetValue(IsMaskedProperty); }
            set { SetValue(IsMaskedProperty, value); }
        }

        private static void OnIsMakedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryMaskable em = (EntryMaskable)bindable;

            em._isMasked = (bool)newValue;
        }

        protected void EvaluateTextMask(bool takingFocus)
        {
            if (IsMasked)
            {
                if (takingFocus)
                {
                    // For example, if the text is "1234" and no source is stored, "1234" is saved,
                    // the field shows "", and "1234" returns on unfocus.
                    if (string.IsNullOrEmpty(_srcString))
                        _srcString = _entry.Text;

                    _entry.Text = "";

                }
                else
                {
                    _entry.Text = _srcString;
                }
            }
        }
    }
}
