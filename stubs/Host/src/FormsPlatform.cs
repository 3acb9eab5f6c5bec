// Stands in for the Xamarin.Forms Android platform (Forms.Init): Device.PlatformServices on the
// host's main thread, Device.Info of a phone screen, and the system resources (named styles).
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
	public class FormsPlatform : IPlatformServices
	{
		readonly MainThread _main;

		FormsPlatform(MainThread main) => _main = main;

		public static void Init(MainThread main)
		{
			Device.PlatformServices = new FormsPlatform(main);
			Device.Info = new PhoneInfo();
			Device.SetIdiom(TargetIdiom.Phone);
			DependencyService.Register<ISystemResourcesProvider, SystemResources>();
		}

		/// <summary>What FormsAppCompatActivity.LoadApplication and OnStart do: show MainPage (appearing /
		/// disappearing as it changes) and start the app.</summary>
		public static void LoadApplication(Application app)
		{
			app.PropertyChanging += (s, e) => {
				if (e.PropertyName == nameof(Application.MainPage))
					app.MainPage?.SendDisappearing();
			};
			app.PropertyChanged += (s, e) => {
				if (e.PropertyName == nameof(Application.MainPage))
					app.MainPage?.SendAppearing();
			};
			app.SendStart();
			app.MainPage?.SendAppearing();
		}

		public bool IsInvokeRequired => !_main.IsCurrent;
		public string RuntimePlatform => Device.Android;
		/// <summary>
		/// RequestedTheme is always Light in this stub, where Android follows the device's night
		/// mode.
		/// </summary>
		public OSAppTheme RequestedTheme => OSAppTheme.Light;

		public void BeginInvokeOnMainThread(Action action) => _main.Enqueue(action);

		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			Timer timer = null;
			timer = new Timer(_ => _main.Enqueue(() => {
				if (!callback())
					timer.Dispose();
			}, true), null, interval, interval);
		}

		// Animations end at once: there is nothing to draw frames on.
		public Ticker CreateTicker() => new NoTicker();

		public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

		public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));
		public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

		// Android's default text sizes (sp) as Xamarin.Forms.Platform.Android names them.
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size) {
				case NamedSize.Micro: return 10;
				case NamedSize.Small: return 14;
				case NamedSize.Medium: return 17;
				case NamedSize.Large: return 22;
				case NamedSize.Body: return 16;
				case NamedSize.Caption: return 12;
				case NamedSize.Header: return 96;
				case NamedSize.Subtitle: return 16;
				case NamedSize.Title: return 24;
				default: return 14;
			}
		}

		public Color GetNamedColor(string name) => Color.Default;

		public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
		{
			using (var client = new HttpClient()) {
				// Any status code gives its body as the stream here, where Android's version
				// returns null when the response does not succeed.
				var response = await client.GetAsync(uri, cancellationToken);
				return new MemoryStream(await response.Content.ReadAsByteArrayAsync());
			}
		}

		public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("No isolated storage on the host");

		/// <summary>
		/// Only writes the URI to the console, where Android opens it with an activity.
		/// </summary>
		public void OpenUriAction(Uri uri) => Console.WriteLine("(open in browser: " + uri + ")");

		public void QuitApplication() => Console.WriteLine("(quit application)");

		/// <summary>
		/// Every view measures 0 by 0 here, where Android measures the native view.
		/// </summary>
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

		class NoTicker : Ticker
		{
			public override bool SystemEnabled => false;
			protected override void EnableTimer() { }
			protected override void DisableTimer() { }
		}

		class PhoneInfo : DeviceInfo
		{
			public override Size PixelScreenSize => new Size(1080, 1920);
			public override Size ScaledScreenSize => new Size(360, 640);
			public override double ScalingFactor => 3;
		}

		public class SystemResources : ISystemResourcesProvider
		{
			public IResourceDictionary GetSystemResources()
			{
				var dictionary = new ResourceDictionary();
				// The styles are empty here, where Android fills them from its text appearances.
				dictionary[Device.Styles.BodyStyleKey] = new Style(typeof(Label));
				dictionary[Device.Styles.TitleStyleKey] = new Style(typeof(Label));
				dictionary[Device.Styles.SubtitleStyleKey] = new Style(typeof(Label));
				dictionary[Device.Styles.CaptionStyleKey] = new Style(typeof(Label));
				dictionary[Device.Styles.ListItemTextStyleKey] = new Style(typeof(Label));
				dictionary[Device.Styles.ListItemDetailTextStyleKey] = new Style(typeof(Label));
				return dictionary;
			}
		}
	}
}
