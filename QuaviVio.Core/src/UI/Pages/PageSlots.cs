/*
 * Three static classes give the same four integer keys from HeaderBodyFooterPage.Frames under
 * different names. A controller that uses Header, Contents1, Body, Busy or Loading therefore
 * addresses the same subview as one that uses PageSlot.
 */
using GarmeRia.UI.PagesWithSubviews.Pages;

namespace QuaviVio.Core.UI.Pages
{
    /// <summary>
    /// Subview keys of a HeaderBodyFooterPage, as the page controllers name them.
    /// </summary>
    public static class PageSlot
    {
        public const int Header = (int)HeaderBodyFooterPage.Frames.Header;
        public const int Body = (int)HeaderBodyFooterPage.Frames.Body;
        public const int Footer = (int)HeaderBodyFooterPage.Frames.Footer;
        /// <summary>
        /// Popup, and its aliases Busy and Loading below, map to the Loading frame rather than to a
        /// frame of their own.
        /// </summary>
        public const int Popup = (int)HeaderBodyFooterPage.Frames.Loading;
    }

    public static class SubviewIndex
    {
        public const int Header = PageSlot.Header;
        public const int Contents1 = PageSlot.Body;
        public const int Footer = PageSlot.Footer;
        public const int Busy = PageSlot.Popup;
    }

    public static class SubViewType
    {
        public const int Header = PageSlot.Header;
        public const int Body = PageSlot.Body;
        public const int Footer = PageSlot.Footer;
        public const int Loading = PageSlot.Popup;
    }
}
