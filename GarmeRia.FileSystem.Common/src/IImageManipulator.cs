/*
 * Returns image bytes resized to the given floating-point width and height.
 */
namespace GarmeRia.FileSystem.Common
{
    public interface IImageManipulator
    {
        byte[] ResizeImage(byte[] imageData, float width, float height);
    }
}
