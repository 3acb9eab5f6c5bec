/*
 * Holds the session's token, user id and side-door email. Each value is cached in a field and
 * loaded from key-value storage on first read, and the Set and Clear methods update storage and
 * the cache together. Token falls back to the settings' app token when nothing is stored, and
 * GetAuthHeaders turns these values into request headers. The login-state properties read the
 * public getters first, so the fields are filled from storage before they are tested.
 */
using System.Collections.Generic;
using GarmeRia.Core;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.KeyValueStorage.Common;
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Authentication
{
    public class Authentication : IAuthenticationProvider
    {
        #region Data Members

        /// <summary>
        /// Null means not yet loaded. The getter reads storage whenever this is null, so a token
        /// missing from storage is looked up again on each access.
        /// </summary>
        private string _token;
        private string _userId;
        private string _sideDoorEmail;

        private readonly IInversionOfControl _ioc;
        private readonly IKeyValueStorage _keyValueStorage;
        private readonly IAuthenticationSettings _authSettings;

        #endregion

        #region Keys

        public static readonly string TOKEN_KEY = "token";
        private static readonly string USERID_KEY = "userId";
        private static readonly string SIDE_DOOR_EMAIL = "sideDoorUser";

        public static readonly string GARMERIA_HEADER_IDENTIFIER = "garmeria-";
        /// <summary>
        /// Evaluates to "garmeria-sideDoorUser"; it depends on the two fields above being
        /// initialised first, which their textual order guarantees.
        /// </summary>
        public static readonly string HEADER_SIDE_DOOR_USER = $"{GARMERIA_HEADER_IDENTIFIER}{SIDE_DOOR_EMAIL}";

        #endregion

        #region Constructor

        public Authentication(IInversionOfControl ioc, IKeyValueStorage keyValueStorage, IAuthenticationSettings authSettings)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _keyValueStorage = keyValueStorage ?? throw new System.ArgumentNullException(nameof(keyValueStorage));
            _authSettings = authSettings ?? throw new System.ArgumentNullException(nameof(authSettings));
        }

        #endregion

        #region Properties

        public bool IsLoggedIn
        {
            get
            {
                // Read only to load _token from storage. The test uses the field, so the settings
                // fallback on its own does not count as logged in.
                var tempToken = Token;
                return !string.IsNullOrWhiteSpace(_token);
            }
        }

        public bool IsTempToken
        {
            get
            {
                var temp = Token;
                var userId = UserId;
                // True when a stored token exists but no stored user id. For example, token "abc"
                // saved with no user id gives true, and it turns false once SetUserId stores a
                // value.
                return !string.IsNullOrWhiteSpace(_token) && string.IsNullOrWhiteSpace(_userId);
            }
        }

        #endregion

        #region Token Helpers

        public string Token
        {
            get
            {
                if (_token == null)
                {
                    _token = _keyValueStorage.GetString(TOKEN_KEY);
                }

                // Returns the stored token if there is one, otherwise AppAuthToken. The fallback
                // is not cached into _token, so a later stored token still takes priority.
                return _token ?? _authSettings?.AppAuthToken;
            }
        }

        public string UserId
        {
            get
            {
                if (_userId == null)
                {
                    _userId = _keyValueStorage.GetString(USERID_KEY);
                }

                return _userId;
            }
        }

        public string SideDoorEmail
        {
            get
            {
                if (_sideDoorEmail == null)
                {
                    _sideDoorEmail = _keyValueStorage.GetString(SIDE_DOOR_EMAIL);
                }

                return _sideDoorEmail;
            }
        }

        /// <summary>
        /// Uses IsNullOrEmpty, so a whitespace-only stored email still counts as a side-door user.
        /// </summary>
        public bool IsSideDoorUser => !string.IsNullOrEmpty(SideDoorEmail);

        public IDictionary<string, string> GetAuthHeaders()
        {
            // The Token entry is always present, and its value is null if neither storage nor
            // settings supply one.
            IDictionary<string, string> headers = new Dictionary<string, string> {
                ["Token"] = Token
            };

            if(IsSideDoorUser)
            {
                // Added only when a side-door email is stored, so ordinary sessions send only the
                // Token header.
                headers[HEADER_SIDE_DOOR_USER] = SideDoorEmail;
            }

            return headers;
        }

        public void ClearAllData()
        {
            // Clears both the cached fields and the stored keys, so later reads find nothing in
            // storage.
            ClearToken();
            ClearUserId();
            ClearSideDoorUser();
        }

        public void ClearToken()
        {
            _token = null;
            _keyValueStorage.ClearKey(TOKEN_KEY);
        }

        public void SetToken(string token)
        {
            // Storage is written before the cache, so if PutString throws, the cached token keeps
            // its old value.
            _keyValueStorage.PutString(TOKEN_KEY, token);
            _token = token;
        }

        public void ClearUserId()
        {
            _userId = null;
            _keyValueStorage.ClearKey(USERID_KEY);
        }

        public void SetUserId(string userId)
        {
            _keyValueStorage.PutString(USERID_KEY, userId);
            _userId = userId;
        }

        #endregion

        public void ClearSideDoorUser()
        {
            _sideDoorEmail = null;
            _keyValueStorage.ClearKey(SIDE_DOOR_EMAIL);
        }

        public void SetSideDoorUser(string sideDoorEmail)
        {
            _keyValueStorage.PutString(SIDE_DOOR_EMAIL, sideDoorEmail);
            _sideDoorEmail = sideDoorEmail;
        }
    }
}
