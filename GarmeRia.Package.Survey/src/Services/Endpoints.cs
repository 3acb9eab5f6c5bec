/*
 * Builds the service URLs the survey package uses, each by appending a fixed path to the
 * ApiEndpoint from the injected network settings. Each property builds its URL on first read and
 * caches it in its backing field. A later change to ApiEndpoint is therefore not picked up by a
 * property that has already been read. Three of the URLs name CouchDB databases under a shared
 * prefix, and those database names are public constants.
 */
using System;
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Survey.Services
{
    class Endpoints
    {
        /// <summary>
        /// Shared path prefix for the three CouchDB database URLs below, placed between ApiEndpoint
        /// and the database name.
        /// </summary>
        const string COUCHDB_INTERFACE = "/api/couchdb";

        readonly INetworkSettings _networkSettings;

        string _mediaEndpoint;
        public string MediaEndpoint
        {
            get
            {
                if (_mediaEndpoint == null)
                {
                    _mediaEndpoint = _networkSettings.ApiEndpoint + "/api/quavivio/upload";
                }

                return _mediaEndpoint;
            }
        }

        string _recordingEndpoint;
        public string RecordingEndpoint
        {
            get
            {
                if (_recordingEndpoint == null)
                {
                    _recordingEndpoint = _networkSettings.ApiEndpoint + "api/enumerator/calls";
                }

                return _recordingEndpoint;
            }
        }

        public const string USER_POLL_STATE_COUCHDB = "app-userpollstate";
        string _userPollStateEndpoint;
        public string UserPollStateEndpoint
        {
            get
            {
                if (_userPollStateEndpoint == null)
                {
                    // For the database name app-userpollstate the result is ApiEndpoint +
                    // "/api/couchdb/app-userpollstate"; the backup and response URLs follow the
                    // same pattern with their own names.
                    _userPollStateEndpoint = _networkSettings.ApiEndpoint + COUCHDB_INTERFACE + "/" + USER_POLL_STATE_COUCHDB;
                }

                return _userPollStateEndpoint;
            }
        }

        public const string USER_POLL_STATE_BK_COUCHDB = "app-userpollstate-bk";
        string _userPollBackupEndpoint;
        public string UserPollBackupEndpoint
        {
            get
            {
                if (_userPollBackupEndpoint == null)
                {
                    _userPollBackupEndpoint = _networkSettings.ApiEndpoint + COUCHDB_INTERFACE + "/" + USER_POLL_STATE_BK_COUCHDB;
                }

                return _userPollBackupEndpoint;
            }
        }

        public const string USER_RESPONSE_COUCHDB = "app-userresponse";
        string _userResponseEndpoint;
        public string UserResponseEndPoint
        {
            get
            {
                if (_userResponseEndpoint == null)
                {
                    _userResponseEndpoint = _networkSettings.ApiEndpoint + COUCHDB_INTERFACE + "/" + USER_RESPONSE_COUCHDB;
                }

                return _userResponseEndpoint;
            }
        }


        public Endpoints (INetworkSettings networkSettings)
        {
            // Rejecting null here lets the lazy getters dereference _networkSettings without a
            // check.
            _networkSettings = networkSettings ?? throw new ArgumentNullException (nameof (networkSettings));
        }
    }
}
