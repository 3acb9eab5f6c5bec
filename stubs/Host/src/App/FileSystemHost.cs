// Stands in for GarmeRia.FileSystem.NetStandardAndroid's FileSystemMobileAndroid (app folder = --data DIR, bundled assets = the
// host's assets folder) and for ImageManipulatorAndroid and MediaServiceAndroid, which the
// snapshot does not have.
using System.IO;
using GarmeRia.Device.Services;
using GarmeRia.FileSystem.Common;
using GarmeRia.FileSystem.NetStandard;
using SkiaSharp;

namespace Host.App
{
	public class FileSystemMobileHost : FileSystemMobileNetStandardBase
	{
		internal static string Assets => Path.Combine(System.AppContext.BaseDirectory, "assets");

		public override string GetAppDirectory() => HostActivity.DataDirectory;

		public override string GetPublicDirectory() => Directory.CreateDirectory(Path.Combine(HostActivity.DataDirectory, "Download")).FullName;

		public override string GetBundledResourceUri() => "file://" + Assets;

		public override byte[] ReadBundledResource(string file) => File.ReadAllBytes(Path.Combine(Assets, file));
	}

	public class ImageManipulatorHost : IImageManipulator
	{
		/// <summary>Scales the picture to width x height and returns it as JPEG.</summary>
		public byte[] ResizeImage(byte[] imageData, float width, float height)
		{
			using (var original = SKBitmap.Decode(imageData))
			using (var resized = original.Resize(new SKImageInfo((int)width, (int)height), new SKSamplingOptions(SKFilterMode.Linear)))
			using (var image = SKImage.FromBitmap(resized))
			using (var data = image.Encode(SKEncodedImageFormat.Jpeg, 100))
				return data.ToArray();
		}
	}

	public class MediaServiceHost : MediaService
	{
		public MediaServiceHost(IDeviceService deviceService, IFileSystemMobile fileSystem) : base(deviceService, fileSystem)
		{
		}
	}
}
