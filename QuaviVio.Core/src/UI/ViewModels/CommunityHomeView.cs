using System;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// Enum for the different views in the community home page. 
    /// </summary>
    internal enum CommunityHomeView { OpenPolls = 1, MyPolls, PastPolls }
}
