namespace GarmeRia.UI.Common.Components
{
    /// <summary>
    /// A control that shows how far a transfer has gone, with percent a fraction from 0 to 1.
    /// </summary>
    public interface IProgressDisplay
    {
        void UpdateProgress(double percent);
    }
}
