/*
 * Supplies authentication and network settings: fixed endpoints and an app key, the current token
 * with a default fallback, and a rate limit on reset codes kept in key-value storage.
 * Authentication and storage are resolved lazily from the container on first use, or injected
 * directly through CreateSettings.
 */
using System;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.Package.Authentication;
using GarmeRia.Network.Common.Models;
using GarmeRia.KeyValueStorage.Common;

namespace QuaviVio.Core.Services
{
    public class Settings : IAuthenticationSettings, INetworkSettings
    {
        public const string APP_ENDPOINT = "https://api-mobile.quavivio.example";
        public const string GRPC_ENDPOINT = "https://mobile-grpc.quavivio.example";
        public string ApiEndpoint { get; set; } = APP_ENDPOINT;

        public string gRPCEndpoint { get; set; } = GRPC_ENDPOINT;

        public IAuthenticationProvider AuthProvider => Authentication;

        public const string APP_KEY = "YOUR_APP_KEY";
        private const string DEFAULT_TOKEN = "BASIC YOUR_DEFAULT_TOKEN";
        public const string APP_NAME = "quavivio";

        private readonly InversionOfControlLazyLoad _ioc;

        private Authentication _authentication;

        /// <summary>
        /// Resolved on first access and then cached; when built through CreateSettings, _ioc is
        /// null, so a null auth stays null on every access.
        /// </summary>
        private Authentication Authentication =>  _authentication ?? (_authentication = _ioc?.Get<Authentication>());

        private IKeyValueStorage _keyValueStorage;
        private IKeyValueStorage KeyValueStorage => _keyValueStorage ?? (_keyValueStorage = _ioc?.Get<IKeyValueStorage>());

        public Settings(IInversionOfControl ioc)
        {
            if (ioc == null)
            {
                throw new ArgumentNullException(nameof(ioc));
            }
            // Wrapping the container defers each lookup until a dependency is first needed.
            _ioc = new InversionOfControlLazyLoad(ioc);
        }

        private Settings(Authentication auth, IKeyValueStorage keyValueStorage)
        {
            _authentication = auth;
            _keyValueStorage = keyValueStorage;
        }

        public static Settings CreateSettings(Authentication auth, IKeyValueStorage keyValueStorage)
        {
            return new Settings(auth, keyValueStorage);
        }

        private const string LAST_RESET_SENT_AT_KEY = "LastCodeSentAt";
        private const string LAST_RESET_SENT_TO_KEY = "LaseCodeSentTo";

        private DateTime? LastResetSent
        {
            get => KeyValueStorage.GetDateTime(LAST_RESET_SENT_AT_KEY);
            set => KeyValueStorage.PutDateTime(LAST_RESET_SENT_AT_KEY, value);
        }

        private string LastResetSentTo
        {
            get => KeyValueStorage.GetString(LAST_RESET_SENT_TO_KEY);
            set => KeyValueStorage.PutString(LAST_RESET_SENT_TO_KEY, value);
        }

        public bool ShouldResendReset(string phone)
        {
            // A reset is allowed when nothing was recorded or no phone is given; it is blocked
            // only for the same phone within one hour of the last send.
            if (LastResetSent  != null && !string.IsNullOrEmpty(LastResetSentTo) && !string.IsNullOrEmpty(phone))
            {
                // Example: the last send was at 10:00 to the same phone and it is now 10:30, so
                // 11:00 is later than now and the method returns false; at 11:05 it returns true.
                if (LastResetSent?.AddHours(1) > DateTime.Now && phone.Equals(LastResetSentTo))
                {
                    GarmeRia.Core.Log.Info( $"Should not send resend data because LastResetSend is {LastResetSent.Value} (need to wait at least 1 hour).");
                    return false;
                }
            }

            return true;
        }

        public void UpdateResetSent(string phone, DateTime sent)
        {
            // Both values are written to storage, and callers record each send here so that
            // ShouldResendReset can compare against it.
            LastResetSentTo = phone;
            LastResetSent = sent;
        }

        public string AppAuthToken => DEFAULT_TOKEN;

        public string ApplicationKey => APP_KEY;

        public string Token
        {
            get
            {
                try
                {
                    // Falls back to the default token when no authentication is resolved or it
                    // holds no token, and also when resolving it throws.
                    return Authentication?.Token ?? DEFAULT_TOKEN;
                }
                catch (Exception ex)
                {
                    GarmeRia.Core.Log.Error("Massive error getting the Authentication Class", ex);
                    return DEFAULT_TOKEN;
                }
            }
        }
        
        public string UserId => Authentication?.UserId;
    }
}
