namespace GarmeRia.Device.Services.DeviceEvents
{
    public enum CallEvent
    {
        /// <summary>
        /// Forced value to help our messaging queue pass through on receipt of the first message.
        /// </summary>
        Invalid = -1,

        /// <summary>
        /// Invalid stays below this value so the first real status always reads as a change.
        /// </summary>
        Idle = 0, // Call is inactive

        Ringing = 1, // Phone is currently ringing

        OffHook = 2 // A conversation or call is going on 
    }
}
