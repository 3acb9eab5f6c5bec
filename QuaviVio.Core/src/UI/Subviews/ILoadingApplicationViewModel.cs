/*
 * Read-only loading state: two message strings and a double progress value.
 */
using System;

namespace QuaviVio.Core.UI.Subviews
{
    public interface ILoadingApplicationViewModel
    {
        string LoadingMessage { get; }
        string InfoMessage { get; }
        double Progress { get; }
    }
}
