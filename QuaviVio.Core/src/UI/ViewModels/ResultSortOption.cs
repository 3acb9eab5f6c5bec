/*
 * Two result sort options: Totals, the default at 0, and Gender at 1.
 */
using QuaviVio.Core.UI.Subviews;

namespace QuaviVio.Core.UI.ViewModels
{
    public enum ResultSortOption { Totals = 0, Gender }
}
