/*
 * Describes one cash-out option: an amount, a currency and a payout method read from Description.
 * It builds the display text the user sees from these. RedeemMethod lower-cases Description and
 * matches it against four fixed keys. DisplayName turns that method into a translated label and
 * caches it. PricePointDisplay joins AmountText and DisplayName.
 */
using QuaviVio.Core.Network;
using GarmeRia.Package.Translator;
using System;
using System.Linq;

namespace QuaviVio.Core.UI.ViewModels
{
    public class RedeemPricePoint
    {
        /// <summary>
        /// The keys are compared with the lower-cased Description, so each must stay all lower-case
        /// to ever match. The global rewards key contains a space.
        /// </summary>
        private const string AIRTIME_CASHOUT_METHOD_KEY = "airtime";
        private const string MOBILEMONEY_CASHOUT_METHOD_KEY = "mpesa";
        private const string PAYPAL_CASHOUT_METHOD_KEY = "paypal";
        private const string GLOBAL_REWARDS_CASHOUT_METHOD_KEY = "global reward";
        public long Id
        {
            get;
            set;
        }
        public decimal Amount
        {
            get;
            set;
        }
        public decimal CostPassedToUser
        {
            get;
            set;
        }
        public long CarrierBillingProviderId
        {
            get;
            set;
        }
        public string Currency
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
        public bool IsValid
        {
            get;
            set;
        }
        private string _displayName;
        /// <summary>
        /// Always ends with a trailing space, for example "10 XYZ Label ".
        /// </summary>
        public string PricePointDisplay
        {
            get
            {
                return AmountText + " " + DisplayName + " ";
            }
        }
        public string AmountText
        {
            get
            {
                // Formats with at most two decimals and no trailing zeros, so 12.50 gives "12.5"
                // and 10 gives "10". The currency part keeps only the text after the last
                // underscore, so "ABC_XYZ" gives "XYZ". A currency with no underscore is used
                // whole.
                return Amount.ToString("0.##") + " " + ((String.IsNullOrEmpty(Currency)) ? "" : Currency.Split('_').ToList().Last());
            }
        }
        public string DisplayName
        {
            get
            {
                // The label is computed on the first read and then reused. It is not reset when
                // Description changes. If the result is null or empty, it is recomputed on every
                // read.
                if (String.IsNullOrEmpty(_displayName))
                {
                    switch (RedeemMethod)
                    {
                        case RedeemMethod.PayPal:
                            _displayName = Translate.GetTranslation("redeempage.cashout_paypal", Description);
                            break;
                        case RedeemMethod.Airtime:
                            _displayName = Translate.GetTranslation("redeempage.cashout_airtime", Description);
                            break;
                        case RedeemMethod.MobileMoney:
                            _displayName = Translate.GetTranslation("redeempage.cashout_mpesa", Description);
                            break;
                        // GlobalRewards and Unknown both log an error and show the raw Description
                        // untranslated.
                        case RedeemMethod.Unknown:
                        case RedeemMethod.GlobalRewards:
                        default:
                            GarmeRia.Core.Log.Error("Unknown payout method '" + Description + "'");
                            _displayName = Description;
                            break;
                    }
                }
                return _displayName;
            }
        }
        public RedeemMethod RedeemMethod
        {
            get
            {
                var result = RedeemMethod.Unknown;

                // A null or empty Description maps to Unknown. Any text not matching a key also
                // stays Unknown.
                if (string.IsNullOrEmpty(Description))
                {
                    return result;
                }
                
                switch (Description.ToLower())
                {
                    case AIRTIME_CASHOUT_METHOD_KEY:
                        result = RedeemMethod.Airtime;
                        break;
                    case MOBILEMONEY_CASHOUT_METHOD_KEY:
                        result = RedeemMethod.MobileMoney;
                        break;
                    case PAYPAL_CASHOUT_METHOD_KEY:
                        result = RedeemMethod.PayPal;
                        break;
                    case GLOBAL_REWARDS_CASHOUT_METHOD_KEY:
                        result = RedeemMethod.GlobalRewards;
                        break;
                }

                return result;
            }
        }
    }
}
