namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// Implementer of this interface will be given the chance to parse its own response and overwrite 
    /// the vale set in the base objects code and message
    /// </summary>
    public interface IResponseSelfParse : IResponse
    {
        /// <summary>
        /// Implementer of this interface will be given the chance to parse its own response and overwrite 
        /// the vale set in the base objects code and message
        /// </summary>
        /// <param name="httpCode"></param>
        /// <param name="body"></param>
        bool ParseResponse(int httpCode, string body);
    }
}
