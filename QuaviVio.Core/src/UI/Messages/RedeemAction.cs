/*
 * Enumerates redeem options: airtime, mobile money, PayPal and rewards.
 */
namespace QuaviVio.Core.UI.Messages
{
    public enum RedeemAction
    {
        RedeemAirTime,
        RedeemMobileMoney,
        RedeemPayPal,
        RedeemRewards,
    }
}
