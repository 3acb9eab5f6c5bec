/*
 * Declares a static Init method with an empty body, so calling it has no effect.
 */
namespace GarmeRia.NLog
{
    public class GarmeRiaNLog
    {
        public static void Init()
        {
            
        }
    }
}
