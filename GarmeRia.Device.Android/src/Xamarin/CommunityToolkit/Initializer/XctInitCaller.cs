/*
 * Wraps the Community Toolkit initialization call in an instance method.
 */
namespace Xamarin.CommunityToolkit.Initializer
{
    sealed class XCTInitCaller
    {
        public void CallInit()
            => Xamarin.CommunityToolkit.Helpers.XCT.Init();
    }
}
