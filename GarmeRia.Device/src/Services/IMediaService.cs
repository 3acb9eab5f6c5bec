using GarmeRia.Device.Models;
using System;
using System.Threading.Tasks;

namespace GarmeRia.Device.Services
{
    /// <summary>
    /// Method with Async take the media input and returns a byte[] of an image, video or file.
    ///
    /// Android: The implementing code must have the below code in the Main activity
    /// GarmeRia.Services.DeviceService.OnActivityForResult(requestCode, resultCode, data);
    /// </summary>
    public interface IMediaService : IDisposable
    {
        /// <summary>
        /// Startup the service. This **must be wrapped in a using** as it requires 
        /// setup and cleanup
        /// </summary>
        Task Init();

        /// <summary>
        /// Item1 is the outcome. Item2 is the media bytes and should be read only on Success.
        /// </summary>
        Task<Tuple<MediaRequestResponse, byte[]>> PictureSelect();
        
        /// <summary>
        /// Same result contract as PictureSelect.
        /// </summary>
        Task<Tuple<MediaRequestResponse, byte[]>> PictureTake();

        /// <summary>
        /// Same result contract as PictureSelect.
        /// </summary>
        Task<Tuple<MediaRequestResponse, byte[]>> VideoSelect();

        /// <summary>
        /// Same result contract as PictureSelect.
        /// </summary>
        Task<Tuple<MediaRequestResponse, byte[]>> VideoTake();


        #region Audio Media handling

        /// <summary>
        /// Duration in millisecond
        /// </summary>
        double Duration();

        /// <summary>
        /// Use the same unit as Duration, milliseconds, when comparing the two.
        /// </summary>
        double CurrentPosition();

        double Volume();

        double Balance();
        bool IsPlaying();
        bool Loop();
        bool CanSeek();

        /// <summary>
        /// The callback is optional; a false result means playback did not start.
        /// </summary>
        bool PlayAudioFromFile(string folder, string fileName, Action playbackFinished = null);
        /// <summary>
        /// The callbacks split loading success from failure; the exception is passed to
        /// onStreamLoadFail.
        /// </summary>
        Task<bool> PlayAudioFromUrl(string url, Action playbackFinished, Action onStreamLoaded, Action<Exception> onStreamLoadFail);
        bool StopAudio();
        bool PauseAudio();
        bool PlayAudio();
        /// <summary>
        /// Check CanSeek first; position uses the same units as CurrentPosition.
        /// </summary>
        void Seek(double position);

        #endregion
    }
}
