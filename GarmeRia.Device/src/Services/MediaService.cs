/*
 * Gives access to photo and video picking and capture, and plays audio from a local file or a URL
 * through one shared audio player. Each media method first awaits Init, then runs a support check.
 * That check tests capture support and, for every media method except VideoSelect, asks the device
 * service for a permission. Only on Success does the method open the picker or camera and read the
 * whole result into a byte array, returning a Tuple of response code and bytes. The audio methods
 * load a stream into the player and keep one pending completion callback, which is attached only
 * after a successful load and runs once when playback ends.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.FileSystem.Common;
using Plugin.Permissions.Abstractions;
using Plugin.SimpleAudioPlayer;
using Xamarin.Essentials;
using Xamarin.Forms;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;

namespace GarmeRia.Device.Services
{
	public abstract class MediaService : IMediaService, IDisposable
	{
		private readonly IDeviceService         _deviceService;
		private readonly IFileSystemMobile      _fileSystem;

	    /// <summary>
	    /// Static, so once any instance has run Init, all later instances skip it.
	    /// </summary>
	    private static bool                 _initRun;
		private readonly ISimpleAudioPlayer _audioPlayer;
		/// <summary>
		/// At most one callback is pending at a time; it is cleared when it fires or when a new
		/// play request starts.
		/// </summary>
		private Action _audioPlaybackFinished;

		public MediaService(IDeviceService deviceService, IFileSystemMobile fileSystem)
		{
			// Both dependencies are required, and a null argument throws ArgumentNullException.
			_deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
			_fileSystem    = fileSystem    ?? throw new ArgumentNullException(nameof(fileSystem));

			_audioPlayer   = CrossSimpleAudioPlayer.Current;
			_audioPlayer.PlaybackEnded += AudioPlaybackEnded;
        }

		private void AudioPlaybackEnded(object sender, EventArgs e)
		{
			// The callback is queued on the thread pool and then cleared, so it runs once per
			// successful play; an end event with nothing pending does nothing.
			if (_audioPlaybackFinished != null)
			{
				Task.Run(_audioPlaybackFinished);
				_audioPlaybackFinished = null;
			}
		}

		public async Task Init()
		{
            if (!_initRun)
            {
                // The flag is set before the await so a call arriving while the main-thread
                // dispatch is pending returns at once instead of dispatching again; the awaited
                // result then overwrites it, and DoInit returns true.
                _initRun = true;           
                _initRun = await Xamarin.Forms.Device.InvokeOnMainThreadAsync(DoInit);              
            }
		}

		private static bool DoInit()
		{
			return true;
		}

		/// <summary>
		/// These virtual getters read straight from the player, so a subclass can override each one
		/// on its own.
		/// </summary>
		public virtual double Duration()        { return _audioPlayer.Duration;         }
		public virtual double CurrentPosition() { return _audioPlayer.CurrentPosition;  }
		public virtual double Volume()          { return _audioPlayer.Volume;           }
		public virtual double Balance()         { return _audioPlayer.Balance;          }
		public virtual bool   IsPlaying()       { return _audioPlayer.IsPlaying;        }
		public virtual bool   Loop()            { return _audioPlayer.Loop;             }
		public virtual bool   CanSeek()         { return _audioPlayer.CanSeek;          }

		#region Permission Helpers
		
		private async Task<MediaRequestResponse> CheckPermssionStatus(Permission[] permission)
        {          
            // The mapping is Denied to NotSupported, Disabled to PermissionDenied, Granted or
            // Restricted to Success, and anything else to UnknownError.
            switch (await _deviceService.GetAndRequestPermissionStatusAsync(permission))
            {
                case PermissionStatus.Denied:
                    return MediaRequestResponse.NotSupported;
                case PermissionStatus.Disabled:
                    return MediaRequestResponse.PermissionDenied;
                case PermissionStatus.Granted:
                case PermissionStatus.Restricted:
                    return MediaRequestResponse.Success;
                case PermissionStatus.Unknown:
                default:
                    return MediaRequestResponse.UnknownError;
            }
		}

		#endregion

		#region Pictures

		public async Task<Tuple<MediaRequestResponse, byte[]>> PictureSelect()
		{
			await Init();

			var requestResponse = await PictureSelectSupport();
			byte[] data = null;

			// This if governs the whole try/catch, so a response other than Success is returned at
			// once with null data; only NotSupportedException is caught, and any other exception
			// reaches the caller.
			if(requestResponse == MediaRequestResponse.Success)
			try
			{
				var file = await MediaPicker.PickPhotoAsync();

				if (file == null)
				{
					return new Tuple<MediaRequestResponse, byte[]>(MediaRequestResponse.NoData, null);
				}

				var stream = await file.OpenReadAsync();
				// A file of zero length reports NoData, and no buffer is allocated.
				if (stream.Length <= 0)
				{
					return new Tuple<MediaRequestResponse, byte[]>(MediaRequestResponse.NoData, null);
				}

				requestResponse = MediaRequestResponse.Success;
				data = new byte[stream.Length];
				// The length is cast to int, so a stream of 2 GB or more cannot fit.
				await ReadFullyAsync(stream, data);
			}
			catch (NotSupportedException ex)
			{
				Log.Error("NotSupportedException:", ex);
				requestResponse = MediaRequestResponse.NotSupported;
			}

			return new Tuple<MediaRequestResponse, byte[]>(requestResponse, data);
		}

		private async Task<MediaRequestResponse> PictureSelectSupport()
		{
            // Picking a photo requires capture support as well as the Photos permission.
            if (!MediaPicker.IsCaptureSupported)
                return MediaRequestResponse.NotSupported;
            return await CheckPermssionStatus(new Permission[] {Permission.Photos});
		}
		
		public async Task<Tuple<MediaRequestResponse, byte[]>> PictureTake()
		{
			await Init();

			var requestResponse = await PictureTakeSupport();
			byte[] data = null;

			if(requestResponse == MediaRequestResponse.Success)
			{

				// Unlike PictureSelect, every exception here is caught and reported as
				// NotSupported with null data.
				try
				{
					var file = await MediaPicker.CapturePhotoAsync();

					if (file == null)
					{
						return new Tuple<MediaRequestResponse, byte[]>(MediaRequestResponse.NoData, null);
					}

					requestResponse = MediaRequestResponse.Success;

					var stream = await file.OpenReadAsync();
					if (stream.Length <= 0)
					{
						return new Tuple<MediaRequestResponse, byte[]>(MediaRequestResponse.NoData, null);
					}

					data = new byte[stream.Length];
					await ReadFullyAsync(stream, data);

					requestResponse = MediaRequestResponse.Success;
				}
				catch (Exception e)
				{
					Log.Error("Unable to get photo", e);
					requestResponse = MediaRequestResponse.NotSupported;
					data = null;
				}
			}

			return new Tuple<MediaRequestResponse, byte[]>(requestResponse, data);
		}

		private async Task<MediaRequestResponse> PictureTakeSupport()
		{
            if (!MediaPicker.IsCaptureSupported)
                return MediaRequestResponse.NotSupported;
            return await CheckPermssionStatus(new Permission[] {Permission.Camera});
		}

		

		#endregion

		#region Video

		public async Task<Tuple<MediaRequestResponse, byte[]>> VideoSelect()
		{
			await Init();
			var requestResponse = await VideoSelectSupport();
			byte[] data = null;

			// The same flow as PictureSelect: the if controls the try, and only
			// NotSupportedException is caught.
			if(requestResponse == MediaRequestResponse.Success)
			try
			{
				var file = await MediaPicker.PickVideoAsync();

				if (file == null)
				{
					return new Tuple<MediaRequestResponse, byte[]>(MediaRequestResponse.NoData, null);
				}

				var stream = await file.OpenReadAsync();
				if (stream.Length <= 0)
				{
					return new Tuple<MediaRequestResponse, byte[]>(MediaRequestResponse.NoData, null);
				}

				requestResponse = MediaRequestResponse.Success;
				data = new byte[stream.Length];
				await ReadFullyAsync(stream, data);
			}
			catch (NotSupportedException ex)
			{
				Log.Error("NotSupportedException:", ex);
				requestResponse = MediaRequestResponse.NotSupported;
				data = null;
			}

			return new Tuple<MediaRequestResponse, byte[]>(requestResponse, data);
		}

		private async Task<MediaRequestResponse> VideoSelectSupport()
		{
			// Completes synchronously and asks for no permission, so VideoSelect depends only on
			// capture support.
			await Task.Delay(0);
            if (!MediaPicker.IsCaptureSupported)
                return MediaRequestResponse.NotSupported;
            return MediaRequestResponse.Success;
		}

		public async Task<Tuple<MediaRequestResponse, byte[]>> VideoTake()
		{
			await Init();

			var requestResponse = await VideoTakeSupport();
			byte[] data = null;

			if(requestResponse == MediaRequestResponse.Success)
			{
				// NotSupportedException maps to NotSupported, and every other exception maps to
				// UnknownError; in both cases the data is null.
				try
				{
					var file = await MediaPicker.CaptureVideoAsync();

					if (file == null)
					{
						return new Tuple<MediaRequestResponse, byte[]>(MediaRequestResponse.NoData, null);
					}

					var stream = await file.OpenReadAsync();
					if (stream.Length <= 0)
					{
						return new Tuple<MediaRequestResponse, byte[]>(MediaRequestResponse.NoData, null);
					}

					data = new byte[stream.Length];
					await ReadFullyAsync(stream, data);

					requestResponse = MediaRequestResponse.Success;
				}
				catch (NotSupportedException ex)
				{
					Log.Error("NotSupportedException:", ex);
					requestResponse = MediaRequestResponse.NotSupported;
					data = null;
				}
				catch (Exception e)
				{
					Log.Error("Unexpected Exception:", e);
					requestResponse = MediaRequestResponse.UnknownError;
					data = null;
				}
			}

			return new Tuple<MediaRequestResponse, byte[]>(requestResponse, data);
		}

        private async Task<MediaRequestResponse> VideoTakeSupport()
		{
            if (!MediaPicker.IsCaptureSupported)
                return MediaRequestResponse.NotSupported;
            return await CheckPermssionStatus(new Permission[] {Permission.Camera});
		}

		#endregion

		#region Audio Player

		/// <summary>
		/// Plays a song from a local file.
		/// </summary>
		/// <param name="folderPath"> The root folder path starting after the album to the file and not including the file name</param>
		/// <param name="fileName">The filename of the file we would like to play. Not including its path</param>
		/// <param name="playbackFinished"></param>
		/// <returns>true if succesfull and false if unsuccessfull</returns>
		public bool PlayAudioFromFile(string folderPath, string fileName, Action playbackFinished)
		{
			// Clearing first means a failed or missing file leaves no callback from an earlier
			// track to fire.
			_audioPlaybackFinished = null;

			// Returns false without touching the player when the file is absent.
			if ( ! _fileSystem.FileExists(folderPath, fileName))
			{
				Log.Info($"Unable to location file {fileName} at {folderPath}");
				return false;
			}

			var stream = _fileSystem.GetFileReadStream(folderPath, fileName);
		
			var result = _audioPlayer.Load(stream);
			if (result)
			{
				// The callback is attached only after Load succeeds, then Play starts.
				_audioPlaybackFinished = playbackFinished;
                _audioPlayer.Play();
            }

			return result;
		}

		/// <summary>
		/// This method plays audio off a url.
		/// </summary>
		/// <param name="url">link to the audio</param>
		/// <param name="playbackFinished">The method to be called when finished</param>
		/// <param name="onStreamLoaded">Statement to execute when the stream has been fully loaded</param>
		/// <param name="onStreamLoadFail">Statement to execute when stream loading has failed</param>
		/// <returns>true if successful and false if not</returns>
		public virtual async Task<bool> PlayAudioFromUrl(string url, Action playbackFinished, Action onStreamLoaded, Action<Exception> onStreamLoadFail)
        {
			bool ret = false;
			// Cleared before the download, so a failure leaves no callback pending.
			_audioPlaybackFinished = null;

			try
			{
				using (var _httpClient = new HttpClient())
				{
					using (var response = await _httpClient.GetAsync(url))
					{
						// A non-success status throws here, which reaches the catch:
						// onStreamLoadFail gets the exception and the method returns false.
						response.EnsureSuccessStatusCode();

						var stream = await response.Content.ReadAsStreamAsync();

						ret = _audioPlayer.Load(stream);
                        // Volume is set whether or not Load succeeded.
                        _audioPlayer.Volume = 100;
						if (ret)
						{
							_audioPlaybackFinished = playbackFinished;
                            _audioPlayer.Play();

                            // onStreamLoaded runs only after a successful load and Play; if it
                            // throws, the catch below also runs.
                            if (onStreamLoaded != null)
							onStreamLoaded();
                        }
                    }
                }
            }
			catch (Exception ex)
			{
				// Both failure callbacks are optional, and the exception is never rethrown.
				if (onStreamLoadFail != null)
					onStreamLoadFail(ex);
			}

			return ret;
		}
		
		/// <summary>
		/// Seeks audio to a new location in the track.
		/// </summary>
		/// <param name="position">Position you will seek out to.</param>
		public virtual void Seek(double position)
		{
			// The position is passed to the player's Seek as given.
			if (_audioPlayer != null) _audioPlayer.Seek(position);
		}
		/// <summary>
		/// Plays the currently loaded track from last known position
		/// </summary>
		/// <returns>true if successful and false if not</returns>
		public virtual bool PlayAudio()
		{
			// Returns false without calling Play if the track is already playing.
			if (_audioPlayer.IsPlaying) return false;

			_audioPlayer.Play();
			return true;
		}
        /// <summary>
        /// Stops the audio from playing and resets position to 0.
        /// </summary>
        /// <returns>True if successful and false if not</returns>
        public virtual bool StopAudio()
		{
			// Returns false when nothing is playing, so a stop that fails and an idle player look
			// the same.
			if (!_audioPlayer.IsPlaying) return false;

			_audioPlayer.Stop();
			return true;
		}
        /// <summary>
        /// Pauses the audio from playing.
        /// </summary>
        /// <returns>True if successful and false if not</returns>
        public virtual bool PauseAudio()
		{
			// Like StopAudio, pausing a player that is not playing returns false.
			if (!_audioPlayer.IsPlaying) return false;

			_audioPlayer.Pause();
			return true;
		}

		public virtual void Dispose()
		{
			// Disposes the player this instance took from CrossSimpleAudioPlayer.Current.
			if(_audioPlayer != null) _audioPlayer.Dispose();
		}

		/// <summary>
		/// ReadAsync may return fewer bytes than asked, so it is repeated until the buffer is full
		/// or the stream ends.
		/// </summary>
		private static async Task ReadFullyAsync(System.IO.Stream stream, byte[] data)
		{
			// With a 10-byte buffer, reads of 6 and then 4 leave read at 10 and the loop stops; if
			// the stream ends after 6, the last 4 bytes stay zero.
			int read = 0, n;
			while (read < data.Length && (n = await stream.ReadAsync(data, read, data.Length - read)) > 0) read += n;
		}

        #endregion
    }
}
