/*
 * Result of IsRegistered: a registration status plus the carrier's id and name.
 */
namespace GarmeRia.Package.Authentication
{
    public class RegisteredResponse
    {
        public IsRegisteredResponse IsRegisteredResponse { get; set; }
        public int CarrierId { get; set; }
        public string CarrierName { get; set; }
    }
}
