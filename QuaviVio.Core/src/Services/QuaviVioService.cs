/*
 * Holds the signed-in user's client-side state: profile, balance, referral code and history,
 * supported services and several community-poll lists. Each is fetched through REST request
 * objects and cached in memory. The profile and balance are also stored as JSON strings in the app
 * database, and their getters reload them when the memory field is null. Poll lists use a
 * two-minute freshness window and are refetched when stale, forced or failed. UpdateUserDataAsync
 * refreshes the profile first, then poll info and services in parallel, while SetUserInfo can push
 * a changed profile to the server through a queued data-transfer work item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using QuaviVio.Core.Models;
using QuaviVio.Core.Network;
using GarmeRia.Core;
using GarmeRia.Core.Models;
using GarmeRia.DataTransfer.Models;
using GarmeRia.DataTransfer.Services;
using GarmeRia.Device;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.FileSystem.Common;
using GarmeRia.NewtonSoft;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Network;
using GarmeRia.Network.Common.Services;
using GarmeRia.Network.gRPC.Service;
using GarmeRia.Package.Authentication;
using GarmeRia.Package.Authentication.Network;
using GarmeRia.Package.CommunityPolls.Models;
using GarmeRia.Package.CommunityPolls.Network;
using GarmeRia.Package.Survey.Services;

namespace QuaviVio.Core.Services
{
	public class QuaviVioService : IAppUserData
	{
		/// <summary>
		/// Group key under which profile-upload work items are stored in the data-transfer store;
		/// QueueUserInfoUpdate pairs it with a per-user data key.
		/// </summary>
		private const string DTD_KEY = "QuaviVioService";

		/// <summary>
		/// Embedded resource path read by GetCountryCodes.
		/// </summary>
		private const string EMBEDED_COUNTY_CODE_PATH = "QuaviVio.Core.Resources.Embeded.Countries.countrycodes.json";

		private readonly NetworkService _networkService;
		private readonly IRestService _restService;
		private readonly GrpcService _grpcService;
		private readonly IGrpcMap _grpcMap;
		private readonly INetworkSettings _networkSettings;
		private readonly IFileSystemMobile _fileSystem;
		private readonly IDataTransferDal _dataTransferDal;
		private readonly IPackageInfo _packageInfo;
		private readonly AppDatabase _appDatabase;
		private readonly IDeviceInfo _deviceInfo;
		private readonly IDeviceService _deviceService;
		private readonly GarmeRia.Package.Authentication.Authentication _auth;
		private readonly SurveyCacher _surveyCacher;

		/// <summary>
		/// Freshness window for every poll cache: 120000 ms is two minutes. A list downloaded at
		/// 10:00:00 is served from memory until 10:02:00 and refetched on the first call after
		/// that.
		/// </summary>
		private long POLL_REFRESH_TIME_MS = 120000L;

		/// <summary>
		/// Every dependency is required; a null argument throws ArgumentNullException before
		/// anything else is set up.
		/// </summary>
		public QuaviVioService(
			NetworkService networkService,
			IRestService restService,
			GrpcService grpcService,
			IGrpcMap grpcMap,
			INetworkSettings networkSettings,
			IFileSystemMobile fileSystem,
			IPackageInfo packageInfo,
			AppDatabase appDatabase,
			IDeviceInfo deviceInfo,
			IDeviceService deviceService,
			GarmeRia.Package.Authentication.Authentication auth,
			SurveyCacher surveyCacher,
			IDataTransferDalBuilder dataTransferDalBuilder)
		{
			_networkService = networkService ?? throw new ArgumentNullException(nameof(networkService));
			_restService = restService ?? throw new ArgumentNullException(nameof(restService));
			_grpcService = grpcService ?? throw new ArgumentNullException(nameof(grpcService));
			_grpcMap = grpcMap ?? throw new ArgumentNullException(nameof(grpcMap));
			_networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
			_fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
			_packageInfo = packageInfo ?? throw new ArgumentNullException(nameof(packageInfo));
			_appDatabase = appDatabase ?? throw new ArgumentNullException(nameof(appDatabase));
			_deviceInfo = deviceInfo ?? throw new ArgumentNullException(nameof(deviceInfo));
			_deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
			_auth = auth ?? throw new ArgumentNullException(nameof(auth));
			_surveyCacher = surveyCacher ?? throw new ArgumentNullException(nameof(surveyCacher));
			if (dataTransferDalBuilder == null)
				throw new ArgumentNullException(nameof(dataTransferDalBuilder));
			// The data-transfer store is built here rather than injected, and it shares the file
			// system given to this service.
			_dataTransferDal = dataTransferDalBuilder.SetFileSystem(fileSystem).Build();
		}

		/// <summary>
		/// Yields an empty string rather than null when no user id is known.
		/// </summary>
		public string UserId => _networkSettings?.UserId ?? string.Empty;

		/// <summary>
		/// Set from outside. UpdateUserServices uses its Country when the profile has none, and the
		/// debug report prints it.
		/// </summary>
		public ResponseIpData IpData { get; set; }

		/// <summary>
		/// Builds a plain-text support report of package, device, file-system, network and user
		/// details. The auth token and both push tokens are added only in a debug build or when
		/// sensitiveData is true. Missing IP data or user info just prints empty values, and
		/// reading UserInfo here may load it from the app database.
		/// </summary>
		public string GetDebuggingInfo(bool sensitiveData = false)
		{
			var sb = new StringBuilder();

			sb.AppendLine("-- Package Info --")
				.AppendLine("App: " + _packageInfo.App)
				.AppendLine("Package: " + _packageInfo.AppData)
				.AppendLine("App Vers/Build: " + _packageInfo.AppVersion + "/" + _packageInfo.AppBuild)
				.AppendLine("Store Link: " + _packageInfo.StoreLink)
				.AppendLine("");

			sb.AppendLine("-- Other Info --")
				.AppendLine($"Version: {AppConfig.Version}")
				.AppendLine($"Debug Build: {AppConfig.Debug}")
				.AppendLine("Install ID: " + _appDatabase.InstallId)
				.AppendLine("Tracker SDK Lib: " + Tracker.GetSdkVersion())
				.AppendLine("");

			sb.AppendLine("Manufacturer: " + _deviceInfo.Manufacturer)
				.AppendLine("Model: " + _deviceInfo.Model)
				.AppendLine("Product: " + _deviceInfo.Product)
				.AppendLine("OS: " + _deviceInfo.Os)
				.AppendLine("OsVersion: " + _deviceInfo.OsVersion)
				.AppendLine("Sdk: " + _deviceInfo.Sdk)
				.AppendLine("Platform: " + _deviceInfo.Platform)
				.AppendLine("");

			sb.AppendLine("Device: " + _deviceInfo.DeviceData)
				.AppendLine("TimeZoneId: " + _deviceInfo.TimeZoneId)
				.AppendLine("Serial: " + _deviceInfo.Serial)
				.AppendLine("UUID: " + _deviceInfo.Uuid)
				.AppendLine("Fingerprint: " + _deviceInfo.Fingerprint)
				.AppendLine("");

			sb.AppendLine("App Dir: " + _fileSystem.GetAppDirectory())
				.AppendLine("Pub Dir: " + _fileSystem.GetPublicDirectory())
				.AppendLine("");

			sb.AppendLine("Endpoint: " + _networkSettings.ApiEndpoint)
				.AppendLine("App Key: " + _networkSettings.ApplicationKey)
				.AppendLine("IP Address: " + IpData?.IPAddress)
				.AppendLine("IP Country: " + IpData?.Country)
				.AppendLine("IP Country Code: " + IpData?.CountryCode)
				.AppendLine("ISP: " + IpData?.ISP)
				.AppendLine("Network UserId: " + _networkSettings.UserId)
				.AppendLine("");

			if (AppConfig.Debug || sensitiveData)
			{
				var serverFcmToken = "none";

				// The server-side token comes from the user's demographics map; "none" stays when
				// the map or the key is absent.
				if (UserInfo?.Demographics?.ContainsKey("FCMTokenId") == true)
					serverFcmToken = UserInfo.Demographics["FCMTokenId"];

				sb
					.AppendLine("Token: " + _networkSettings.Token)
					.AppendLine("Device FCM Token: " + (_appDatabase.GetString("FCMTokenId") ?? "none"))
					.AppendLine("Server FCM Token: " + serverFcmToken)
					.AppendLine("");
			}

			sb.AppendLine("Logged In: " + _auth.IsLoggedIn)
				.AppendLine("UserId: " + UserInfo?.UserId)
				.AppendLine($"AltUserId: {UserInfo?.AlternateUserId}")
				.AppendLine("Country: " + UserInfo?.Country)
				.AppendLine("Currency: " + UserInfo?.Currency)
				.AppendLine("Carrier: " + UserInfo?.Carrier)
				.AppendLine($"CarrierId: {UserInfo?.CarrierId}")
				.AppendLine("Phone: " + UserInfo?.MobileNumber)
				.AppendLine($"Conversion: {UserInfo?.USDConversionRate}")
				.AppendLine($"Precision: {UserInfo?.PrecisionPoints}")
				.AppendLine("");

			return sb.ToString();
		}

		public async Task ClearUserData()
		{
			// Clears each memory cache together with its stored key, so the lazy getters cannot
			// reload the previous user's data. Timestamps are left as they are, except the
			// open-poll ones, which are cleared with their cache; the null caches alone force a
			// refetch.
			_userInfo = null;
			_appDatabase.ClearKey(USER_INFO_KEY);
			_userBalance = null;
			_appDatabase.ClearKey(USER_BALANCE_KEY);
			this._userReferralCode = null;
			this._appDatabase.ClearKey(USER_REFERRAL_KEY);
			this._appDatabase.ClearKey("OpenQuotaSent");
			this.UserReferralHistory = null;
			this.Services = null;

			this._pollsMyPolls = null;
			this._pollsMyAnswers = null;
			this._pollsPast = null;
			this._pollsOpen.Clear();
			this._pollsOpenDownloaded.Clear();
			// Task.Delay(0) is already complete, so the method finishes synchronously even though
			// it is async.
			await Task.Delay(0);
		}

		/// <summary>
		/// Signs the user out on this device: the user's cached data, the surveys cached for them
		/// and the sign-in token and user id are removed.
		/// </summary>
		public async Task LogoutOfUserAsync()
		{
			await ClearUserData();
			await _surveyCacher.ClearAllDataAsync();
			_auth.ClearAllData();
		}

		/// <summary>
		/// Refreshes the profile, then poll info and supported services. A failed profile response
		/// is returned as is. Otherwise a new Response is built from the other two: a poll failure
		/// wins, then a services failure, and if both succeed the higher HttpCode is used, e.g. 200
		/// and 204 give 204. Any exception becomes a Response carrying only NetworkEx.
		/// </summary>
		public async Task<Response> UpdateUserDataAsync()
		{
			try
			{
				var userInfo = await new RequestUserInfo(true).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

				if (userInfo.IsSuccess())
				{
					// Passing false stores the fresh profile locally without queuing an upload of
					// data just received from the server.
					SetUserInfo(userInfo, false);

					var updatePollInfo = this._surveyCacher.RequestPollUserPollUpdateAsync();
					var updateUserServices = UpdateUserServices(userInfo);

					// Both requests run at once. If either throws, awaiting WhenAll rethrows into
					// the catch below, so the .Result reads that follow never block.
					await Task.WhenAll(updatePollInfo, updateUserServices);

					var result = new Response();

					var pollInfoResponse = updatePollInfo.Result;
					var userServicesResponse = updateUserServices.Result;

					if (!pollInfoResponse.IsSuccess())
					{
						result.HttpCode = pollInfoResponse.HttpCode;
						result.NetworkEx = pollInfoResponse.NetworkEx;
					}
					else if (!userServicesResponse.IsSuccess())
					{
						result.HttpCode = userServicesResponse.HttpCode;
						result.NetworkEx = userServicesResponse.NetworkEx;
					}
					else
					{
						var tempCode = pollInfoResponse.HttpCode;

						if (userServicesResponse.HttpCode > tempCode)
							result.HttpCode = userServicesResponse.HttpCode;
						else
							result.HttpCode = tempCode;

						result.NetworkEx = null;
					}
					return result;
				}

				return userInfo;
			}
			catch (Exception e)
			{
				Log.Error($"Error loading user data", e);

				return new Response
				{
					NetworkEx = e
				};
			}
		}

		/// <summary>
		/// Looks up services for the user's country, falling back to the country from the IP
		/// lookup. When neither gives a country it returns null without a request. On success the
		/// list is stored through SetServices, and the raw response is returned either way.
		/// </summary>
		private async Task<Response> UpdateUserServices(UserInfo userInfo)
		{
			var userCountry = userInfo?.Country ?? IpData.Country;

			if (string.IsNullOrEmpty(userCountry))
			{
				Log.Critical("Unable to determine a country from the userInfo or ip data.  This is a real big problem");
				return null;
			}

			var response = await new RequestSupportedServices(userCountry).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

			if (response.IsSuccess())
				SetServices(response.List);

			return response;
		}

		/// <summary>
		/// Cache of the user's past answers and its download time; the zero DateTime makes the
		/// first call stale.
		/// </summary>
		private ResponsePastAnswers _pollsMyAnswers;
		private DateTime _pollsMyAnswersDownloaded = new DateTime(0);
		/// <summary>
		/// Returns the cached answers, refetching when forced, missing, failed or older than the
		/// refresh window. The fixups below run on every return: a failed response gets an empty
		/// list, and a 404, which means there are no answers yet, has its HttpCode rewritten to 200
		/// on the cached object itself.
		/// </summary>
		public async Task<ResponsePastAnswers> GetMyPollResponses(bool force = false)
		{
			if (force || _pollsMyAnswers == null || !_pollsMyAnswers.IsSuccess() ||
				_pollsMyAnswersDownloaded.AddMilliseconds(POLL_REFRESH_TIME_MS) < DateTime.UtcNow)
			{
				var response = await new RequestPastAnswers(1, 100).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

				_pollsMyAnswers = response;
				_pollsMyAnswersDownloaded = DateTime.UtcNow;
			}

			if (!_pollsMyAnswers.IsSuccess())
			{
				_pollsMyAnswers.List = new List<PastAnswers>();
				if (_pollsMyAnswers.HttpCode == 404)
				{
					Log.Info("404 is an expected response if there are no previous answers.");
					_pollsMyAnswers.HttpCode = 200;
				}
			}

			return _pollsMyAnswers;
		}

		/// <summary>
		/// Appends an answer just given to the cached list so it shows without a refetch. It does
		/// nothing when answers were never loaded, and the entry is dropped when the cache is next
		/// refetched.
		/// </summary>
		public void AddMyPollAnswer(PastAnswers response)
		{
			if (_pollsMyAnswers != null && _pollsMyAnswers.List == null)
				_pollsMyAnswers.List = new List<PastAnswers>();

			_pollsMyAnswers?.List?.Add(response);
		}

		private SurveyCollection _pollsMyPolls;
		private DateTime _pollsMyPollsDownloaded = new DateTime(0);
		/// <summary>
		/// Uses the same staleness rule as the answers. A failed response is cached with an empty
		/// Surveys list, so callers can enumerate it, and it is fetched again on the next call
		/// because it is not a success.
		/// </summary>
		public async Task<SurveyCollection> GetMyPolls(bool force = false)
		{
			if (force || _pollsMyPolls == null || !_pollsMyPolls.IsSuccess() ||
				_pollsMyPollsDownloaded.AddMilliseconds(POLL_REFRESH_TIME_MS) < DateTime.UtcNow)
			{
				var response = await new RequestMyPolls(1, 100).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

				if (!response.IsSuccess())
					response.Surveys = new List<GarmeRia.Package.CommunityPolls.Models.Survey>();

				_pollsMyPolls = response;
				_pollsMyPollsDownloaded = DateTime.UtcNow;
			}
			return _pollsMyPolls;
		}

		/// <summary>
		/// Open polls are cached per sort order. Each has its own download time in
		/// _pollsOpenDownloaded, and both maps are kept with the same keys.
		/// </summary>
		private Dictionary<SurveyOrder, SurveyCollection> _pollsOpen = new Dictionary<SurveyOrder, SurveyCollection>();

		private Dictionary<SurveyOrder, DateTime> _pollsOpenDownloaded = new Dictionary<SurveyOrder, DateTime>();

		/// <summary>
		/// An order with no time entry counts as downloaded at DateTime zero, so it is stale. The
		/// first fetch for an order is stored even when it fails. Later fetches replace the entry
		/// only on success, so a failed refresh keeps serving the older list and, since its time is
		/// old, retries on the next call.
		/// </summary>
		public async Task<SurveyCollection> GetOpenPolls(SurveyOrder order, bool force = false)
		{
			DateTime dateDownloaded = new DateTime(0);

			if (_pollsOpenDownloaded.ContainsKey(order))
				dateDownloaded = _pollsOpenDownloaded[order];

			if (force || !_pollsOpen.ContainsKey(order) || !_pollsOpen[order].IsSuccess() ||
				dateDownloaded.AddMilliseconds(POLL_REFRESH_TIME_MS) < DateTime.UtcNow)
			{
				var response = await new RequestCommunityPolls(order, SurveyState.Approved, 1, 100).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

				if (!response.IsSuccess())
					response.Surveys = new List<GarmeRia.Package.CommunityPolls.Models.Survey>();

				if (!_pollsOpen.ContainsKey(order))
				{
					_pollsOpen.Add(order, response);
					_pollsOpenDownloaded.Add(order, DateTime.UtcNow);
				}
				else if (response.IsSuccess())
				{
					// Removing and then adding replaces the entry; Add alone would throw because
					// the key already exists.
					_pollsOpen.Remove(order);
					_pollsOpenDownloaded.Remove(order);
					_pollsOpen.Add(order, response);
					_pollsOpenDownloaded.Add(order, DateTime.UtcNow);
				}
			}

			if (_pollsOpen.ContainsKey(order))
				return _pollsOpen[order];

			return null;
		}

		private SurveyCollection _pollsPast;
		private DateTime _pollsPastDownloaded = new DateTime(0);
		/// <summary>
		/// Works like the other poll caches, but surveys whose State equals "Rejected" are filtered
		/// out. An exception is caught and cached as a failed collection with an empty list.
		/// </summary>
		public async Task<SurveyCollection> GetPastPolls(bool force = false)
		{
			if (force || _pollsPast == null || !_pollsPast.IsSuccess() ||
				_pollsPastDownloaded.AddMilliseconds(POLL_REFRESH_TIME_MS) < DateTime.UtcNow)
			{
				try
				{
					var response = await new RequestPastPolls(1, 100).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

					_pollsPast = response;
					_pollsPastDownloaded = DateTime.UtcNow;

					if (!_pollsPast.IsSuccess())
					{
						_pollsPast.Surveys = new List<GarmeRia.Package.CommunityPolls.Models.Survey>();
					}
					else
					{
						_pollsPast.Surveys = _pollsPast?.Surveys?
							.Where(s => !"Rejected".Equals(s.State))
							.ToList();

						if (_pollsPast.Surveys == null)
							_pollsPast.Surveys = new List<GarmeRia.Package.CommunityPolls.Models.Survey>();
					}
				}
				catch (Exception e)
				{
					Log.Error(nameof(GetMyPolls), e);

					_pollsPast = new SurveyCollection
					{
						NetworkEx = e,
						Surveys = new List<GarmeRia.Package.CommunityPolls.Models.Survey>()
					};

					// Setting the time to zero also marks the failed entry as stale.
					_pollsPastDownloaded = new DateTime(0);
				}
			}

			return _pollsPast;
		}

		/// <summary>
		/// Adds a finished poll to the cached past list and increments TotalItems so the count
		/// matches. It is ignored when past polls have never been loaded.
		/// </summary>
		public void AddPollToPast(GarmeRia.Package.CommunityPolls.Models.Survey survey)
		{
			if (_pollsPast != null)
			{
				if (this._pollsPast.Surveys == null)
				{
					this._pollsPast.Surveys = new List<GarmeRia.Package.CommunityPolls.Models.Survey>();
				}

				this._pollsPast.Surveys.Add(survey);
				_pollsPast.TotalItems++;
			}
		}

		public ResponseVersionCheck VersionCheck { get; set; }

		/// <summary>
		/// Reports None when no version-check response has been set.
		/// </summary>
		public UpdateType UpdateType => VersionCheck?.UpdateType ?? UpdateType.None;

		/// <summary>
		/// Update levels the platform code compares UpdateType with.
		/// </summary>
		public static class UpdateTypeEnum
		{
			/// <summary>
			/// From this level on the user cannot sign in (LoginStart sends them to the store).
			/// </summary>
			public const UpdateType LOGIN = UpdateType.Critical;
		}

		public IList<ServiceSupport> Services { get; private set; }

		/// <summary>
		/// Null is rejected here; only ClearUserData sets Services back to null.
		/// </summary>
		public void SetServices(IList<ServiceSupport> services)
		{
			Services = services ?? throw new ArgumentNullException(nameof(services));
		}

		private const string USER_INFO_KEY = "UserInfo";

		private UserInfo _userInfo;
		/// <summary>
		/// On the first read after start-up or a clear, the profile is deserialized from the app
		/// database. When nothing is stored it stays null, and the database is read again on each
		/// access.
		/// </summary>
		public UserInfo UserInfo
		{
			get
			{
				if (_userInfo == null)
				{
					var serialInfo = _appDatabase.GetString(USER_INFO_KEY);

					if (!string.IsNullOrEmpty(serialInfo))
						_userInfo = JsonSerializer.Deserialize<UserInfo>(serialInfo);
				}

				return _userInfo;
			}
		}

		private const string USER_BALANCE_KEY = "UserBallance";

		/// <summary>
		/// Caches the profile in memory and persists it as JSON. With updateServerRecord, an upload
		/// work item is queued and, if the device has internet, transferred at once on a background
		/// thread without being awaited; without internet nothing is sent from here.
		/// </summary>
		public void SetUserInfo(UserInfo userInfo, bool updateServerRecord = true)
		{
			if (userInfo == null)
				throw new ArgumentNullException("Can not nullify userInfo");

			_userInfo = userInfo;

			var serializedUser = JsonSerializer.SerializeToString(userInfo);
			_appDatabase.PutString(USER_INFO_KEY, serializedUser);

			if (updateServerRecord)
			{
				var workItem = QueueUserInfoUpdate(userInfo);

				if (workItem != null && _networkService.HasInternet)
				{
					ThreadHelper.RunOffUiThread(async () =>
					{
						await DataTransferProcess.TransferWorkItem(workItem, _dataTransferDal, _restService, _grpcService, _fileSystem, null, null, _grpcMap);
					});
				}
			}
		}

		/// <summary>
		/// Builds the save request for the profile: the user info is nested under a Data property
		/// and sent as JSON to the users/save endpoint with the current token. The item is keyed by
		/// DTD_KEY and by "userInfo_" plus the user id, e.g. userInfo_42 for user 42.
		/// </summary>
		private WorkItem QueueUserInfoUpdate(UserInfo info)
		{
			var dataKey = $"userInfo_{info.UserId}";
			var payload = new JsonCsvWrapper<UserInfo>(info);
			var payloadStr = JsonSerializer.SerializeToString(payload);
			var contentType = "application/json";
			var apiUrl = $"{_networkSettings.ApiEndpoint}/api/users/save";
			var apiKey = _networkSettings.Token;

			return _dataTransferDal.AddOrUpdateItem(DTD_KEY, dataKey, payloadStr, null, InputType.String, apiUrl, contentType, apiKey);
		}

		private class JsonCsvWrapper<T>
		{
			public JsonCsvWrapper(T t)
			{
				Data = t;
			}

			// ReSharper disable once UnusedAutoPropertyAccessor.Global
			public T Data { get; set; }
		}

		#region UserBalance

		private UserBalance _userBalance;
		/// <summary>
		/// Loads lazily from the app database, like UserInfo. A balance read from storage gets
		/// HttpCode -2, which tells it apart from a fresh server response.
		/// </summary>
		public UserBalance UserBalance
		{
			get
			{
				if (_userBalance == null)
				{
					var serialInfo = _appDatabase.GetString(USER_BALANCE_KEY);
					if (!string.IsNullOrEmpty(serialInfo))
					{
						_userBalance = JsonSerializer.Deserialize<UserBalance>(serialInfo);
						_userBalance.HttpCode = -2;
					}
				}

				return _userBalance;
			}
		}

		/// <summary>
		/// Fetches the balance and maps it to one UserBalance that starts with HttpCode -1. A 404
		/// becomes a zero sum in the user's currency with code 200, and other failures copy the
		/// code and exception. A success takes the first list entry, or a zero sum for an empty
		/// list, then copies the server code and exception onto it.
		/// </summary>
		private async Task<UserBalance> RefreshBalanceAsync()
		{
			var response = new UserBalance
			{
				HttpCode = -1
			};

			var balanceData = await new RequestUserBalance().DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

			if (balanceData.HttpCode == 404)
			{
				response.Sum = 0.0M;
				response.Currency = UserInfo?.Currency ?? string.Empty;
				response.HttpCode = 200;
			}
			else if (!balanceData.IsSuccess())
			{
				response.HttpCode = balanceData.HttpCode;
				response.NetworkEx = balanceData.NetworkEx;
			}
			else
			{
				if (balanceData.List != null && balanceData.List.Any())
				{
					response = balanceData.List.First();
				}
				else
				{
					response.Sum = 0.0M;
					response.Currency = UserInfo?.Currency ?? string.Empty;
				}

				response.HttpCode = balanceData.HttpCode;
				response.NetworkEx = balanceData.NetworkEx;
			}

			return response;
		}

		/// <summary>
		/// Forces one server fetch per service instance even when a stored balance exists; it stays
		/// true until a fetch succeeds.
		/// </summary>
		private bool _needFirstLoad = true;

		/// <summary>
		/// Fetches when there is no balance, on first load, or on refresh. Only a successful result
		/// replaces and persists the cached balance. A failed one is returned to the caller while
		/// the cache keeps the previous value.
		/// </summary>
		public async Task<UserBalance> LoadBalanceAsync(bool refresh = false)
		{
			if (UserBalance == null || _needFirstLoad || refresh)
			{
				var balanceData = await RefreshBalanceAsync();

				if (balanceData.IsSuccess())
				{
					_userBalance = balanceData;
					_needFirstLoad = false;

					var serialBal = JsonSerializer.SerializeToString(_userBalance);
					_appDatabase.PutString(USER_BALANCE_KEY, serialBal);
				}
				return balanceData;
			}

			return UserBalance;
		}

		/// <summary>
		/// Always refreshes, then returns the cached balance rather than the fetch result. A failed
		/// refresh therefore still yields the last known balance, or a zero placeholder with
		/// HttpCode -1 when there is none.
		/// </summary>
		public async Task<UserBalance> TryRefreshBalanceAsync()
		{
			await LoadBalanceAsync(true);

			return UserBalance ?? new UserBalance
			{
				Sum = 0.0M,
				Currency = UserInfo?.Currency ?? string.Empty,
				HttpCode = -1
			};
		}
		#endregion

		#region Referral

		private const string USER_REFERRAL_KEY = "UserReferralCode";

		private string _userReferralCode;

		/// <summary>
		/// Returns the in-memory code, falling back to the stored key; this class only reads and
		/// clears that key. While HARDCODED_REFERENCE_NUMBER holds a non-empty value, the property
		/// yields null.
		/// </summary>
		public string UserReferralCode
		{
			get
			{
				if (!string.IsNullOrEmpty(HARDCODED_REFERENCE_NUMBER))
				{
					return null;
				}

				if (!string.IsNullOrEmpty(_userReferralCode))
					return _userReferralCode;

				_userReferralCode = _appDatabase.GetString(USER_REFERRAL_KEY);
				return _userReferralCode;
			}
		}
		private const string HARDCODED_REFERENCE_NUMBER = null;
		/// <summary>
		/// Keeps the fetched code in memory only on success with non-empty data; the response is
		/// returned unchanged either way.
		/// </summary>
		public async Task<ResponseString> UpdateUserReferralCodeAsync()
		{
			var request = new RequestReferralCode(_networkSettings.AuthProvider);
			var response2 = await request.DoRequestAsync(_restService, _networkSettings.ApiEndpoint);

			if (response2.IsSuccess() && !string.IsNullOrEmpty(response2.Data))
			{
				_userReferralCode = response2.Data;
			}

			return response2;
		}

		private DateTime? _referralHistoryReceived;

		public IList<ReferralHistoryItem> UserReferralHistory { get; private set; }

		/// <summary>
		/// Two minutes, the same as POLL_REFRESH_TIME_MS.
		/// </summary>
		public readonly TimeSpan REFRESH_REFERRAL_HISTORY_PERIOD = new TimeSpan(0, 2, 0);

		/// <summary>
		/// True only when a history exists and was received less than two minutes ago; one received
		/// at 10:00:00 stays current until 10:02:00. The stored time is UTC, so ToUniversalTime
		/// leaves it unchanged.
		/// </summary>
		public bool IsUserReferralHistoryCurrent
		{
			get
			{
				if (UserReferralHistory == null)
					return false;

				if (!_referralHistoryReceived.HasValue)
					return false;

				var referralHistoryReceived = _referralHistoryReceived.Value.Add(REFRESH_REFERRAL_HISTORY_PERIOD);

				return referralHistoryReceived.ToUniversalTime() > DateTime.UtcNow;
			}
		}

		/// <summary>
		/// Needs a referral code; without one it returns HttpCode -1 and sends no request. A failed
		/// response keeps the previous history and time. An exception clears the history, so
		/// IsUserReferralHistoryCurrent reports false.
		/// </summary>
		public async Task<ResponseReferralHistory> UpdateUserReferralHistory()
		{
			if (string.IsNullOrEmpty(UserReferralCode))
			{
				Log.Error("Unable to get referral history because there is no known referral code");

				return new ResponseReferralHistory
				{
					HttpCode = -1
				};
			}

			try
			{
				Log.Info("Updating referral history");
				var response = await new RequestReferralHistory(UserReferralCode)
					.DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

				if (response.IsSuccess())
				{
					UserReferralHistory = response.List;
					_referralHistoryReceived = DateTime.UtcNow;
				}

				return response;
			}
			catch (Exception ex)
			{
				Log.Error("Exception updating the referral history.", ex);

				UserReferralHistory = null;
				return new ResponseReferralHistory
				{
					NetworkEx = ex
				};
			}
		}
		#endregion

		/// <summary>
		/// Opens the package's store link through the device service and returns that call's
		/// result.
		/// </summary>
		public async Task<bool> GoToAppStoreAsync()
		{
			var uri = _packageInfo.StoreLink;
			return await _deviceService.LaunchUriAsync(uri);
		}

		/// <summary>
		/// Reads the embedded country list and sorts it by Name. Null entries or names sort as
		/// "zzz", so they fall after most names. A null or empty list is returned unchanged.
		/// </summary>
		public async Task<IList<CountryCodeInfo>> GetCountryCodes()
		{
			var ccs = JsonSerializer.Deserialize<List<CountryCodeInfo>>(await _fileSystem.ReadEmbededResourceAsync(EMBEDED_COUNTY_CODE_PATH));

			if (ccs?.Count() > 0)
			{
				ccs = ccs.OrderBy(cc => cc?.Name ?? "zzz").Select(x => x).ToList();
			}

			return ccs;
		}
	}
}
