/*
 * Payout methods numbered from 0, with Unknown last at value 4.
 */
namespace QuaviVio.Core.UI.ViewModels
{
    public enum RedeemMethod
    {
        Airtime = 0,
        MobileMoney,
        PayPal,
        GlobalRewards,
        Unknown,
    }
}
