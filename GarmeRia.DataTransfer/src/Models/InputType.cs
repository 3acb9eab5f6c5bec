namespace GarmeRia.DataTransfer.Models
{
    /// <summary>
    /// How a work item's payload is sent. Stored as an int in the input_type column.
    /// </summary>
    public enum InputType
    {
        /// <summary>
        /// The payload is the Data text, posted with the item's content type.
        /// </summary>
        String = 1,
        /// <summary>
        /// The payload is the file at FilePath, posted with the item's content type.
        /// </summary>
        FileOrByteArray,
        /// <summary>
        /// Nothing is sent; the Url is fetched and its text kept in Data.
        /// </summary>
        DownloadHttp
    }
}
