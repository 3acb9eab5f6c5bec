/*
 * Community page shell: a header/body/footer page whose background colour comes from app
 * configuration at construction.
 */
using GarmeRia.UI.PagesWithSubviews.Pages;

namespace QuaviVio.Core.UI.Pages
{
    public class CommunityPage : HeaderBodyFooterPage
    {
        public const string ACCEPTED_COMMUNITY_TC_KEY = "ACCEPTED_COMMUNITY_TC_KEY";
        public CommunityPage()
        {
            BackgroundColor = AppConfig.GetBackgroundColor();
        }
    }
}
