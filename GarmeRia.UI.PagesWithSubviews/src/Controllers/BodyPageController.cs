/*
 * Routes views into the slots of a BodyPage. Each recognised frame key is first recorded through
 * SetSubview, which runs the view model's load and visibility callbacks, and is then assigned to
 * the matching page property. Unrecognised keys are only logged.
 */
using Xamarin.Forms;
using GarmeRia.UI.PagesWithSubviews.Pages;
using static GarmeRia.UI.PagesWithSubviews.Pages.BodyPage;

namespace GarmeRia.UI.PagesWithSubviews.Controllers
{
    public class BodyPageController : PageBaseController
    {
        BodyPage PageBody => PageBase as BodyPage;

        public override View GetBody() => PageBody?.Body;

        public override void LoadBody(View view)
        {
            // Key 1 is cast to the page's Frames enum like any other key.
            LoadSubview(1, view);
        }

        public override void LoadSubview(int key, View view)
        {
            // Requires OnBound to have bound a BodyPage.
            var frame = (Frames)key;
            switch (frame)
            {
                case Frames.Alert:
                    SetSubview(key, view);
                    PageBody.Alert = view;
					break;

                case Frames.Body:
                    SetSubview(key, view);
                    PageBody.Body = view;
                    break;

				case Frames.Loading:
                    SetSubview(key, view);
                    PageBody.Loading = view;
                    break;

                default:
					Core.Log.Critical($"Unknown Frame {frame}");
                    break;
            }
        }

    }
}
