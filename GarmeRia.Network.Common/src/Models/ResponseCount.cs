using System.Collections.Generic;

namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// A response model to include when requesting a list of data and needing the total count of items that could match the query
    /// </summary>
    public class ResponseCount<T> : Response
    {
        /// <summary>
        /// The total items that the query could of returned
        /// </summary>
        public int TotalItems { get; set; }

        /// <summary>
        /// This item holds the maximum end result items for this page
        /// </summary>
        public List<T> Items { get; set; }

        /// <summary>
        /// Leaves TotalItems at zero and Items null; callers must null-check Items before iterating
        /// when the server sent no list.
        /// </summary>
        public ResponseCount()
            : base()
        {
            
        }
    }
}
