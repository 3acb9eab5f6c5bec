using System.Collections.Generic;

namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// A Base class for responses that require paged results
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ResponsePaged<T> : Response
    {
        /// <summary>
        /// The currently requested page
        /// </summary>
        public int CurrentPage { get; set; }

        /// <summary>
        /// The total number of pages if going through the remaining pages
        /// </summary>
        public int TotalPages { get; set; }

        /// <summary>
        /// The total available items available
        /// </summary>
        public int TotalItems { get; set; }

        /// <summary>
        /// The number of items that will be on a page
        /// </summary>
        public int ItemsPerPage { get; set; }

        /// <summary>
        /// This item holds the maximum items per page of end result items
        /// </summary>
        public List<T> Items { get; set; }

        /// <summary>
        /// All counts start at zero and Items at null; with ItemsPerPage 20 and TotalItems 45,
        /// TotalPages would be 3.
        /// </summary>
        public ResponsePaged()
            : base()
        {
            
        }
    }
}
