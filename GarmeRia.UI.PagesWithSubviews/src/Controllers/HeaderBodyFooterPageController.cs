/*
 * Maps integer frame keys onto the five view slots of a HeaderBodyFooterPage. LoadSubview casts
 * the key to the page's Frames enum and registers the view with the base controller, so its view
 * model gets lifecycle callbacks. It then pushes the view into the matching page property, whose
 * change handler places it in the layer. Keys without a case here, including Frames.System (6),
 * are only logged.
 */
using Xamarin.Forms;
using GarmeRia.UI.PagesWithSubviews.Pages;
using static GarmeRia.UI.PagesWithSubviews.Pages.HeaderBodyFooterPage;

namespace GarmeRia.UI.PagesWithSubviews.Controllers
{
    public class HeaderBodyFooterPageController : PageBaseController
    {
        /// <summary>
        /// Null until OnBound receives a HeaderBodyFooterPage; the three getters below then yield
        /// null.
        /// </summary>
        protected HeaderBodyFooterPage PageHeaderBodyFooter => PageBase as HeaderBodyFooterPage;

        public View Header => PageHeaderBodyFooter?.Header;
        public View Body => PageHeaderBodyFooter?.Body;
        public View Footer => PageHeaderBodyFooter?.Footer;

        public override View GetBody() => Body;

        public override void LoadBody(View view)
        {
            // Key 1 is Frames.Body, so this is the same as LoadSubview with Frames.Body.
            LoadSubview(1, view);
        }

        public override void LoadSubview(int key, View view)
        {
            var frame = (Frames)key;
            switch (frame)
            {
                case Frames.Header:
                    SetSubview(key, view);
                    PageHeaderBodyFooter.Header = view;
                    break;

                case Frames.Body:
                    SetSubview(key, view);
                    PageHeaderBodyFooter.Body = view;
                    break;

                case Frames.Footer:
                    SetSubview(key, view);
                    PageHeaderBodyFooter.Footer = view;
                    break;

                case Frames.Alert:
                    SetSubview(key, view);
                    PageHeaderBodyFooter.Alert = view;
                    break;

                case Frames.Loading:
                    SetSubview(key, view);
                    PageHeaderBodyFooter.Loading = view;
                    break;

                default:                    
					Core.Log.Critical($"Unknown Frame {frame}");
                    break;
            }
        }
    }
}
