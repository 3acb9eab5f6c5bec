// Stands in for Xamarin.Essentials.MainThread. The main thread is the one Xamarin.Forms' platform
// services run (the host's console loop); with no platform set up, the caller is the only thread.
using System;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static bool IsMainThread
        {
            get
            {
                try
                {
                    return !Xamarin.Forms.Device.IsInvokeRequired;
                }
                catch (InvalidOperationException)
                {
                    return true;
                }
            }
        }
    }
}
