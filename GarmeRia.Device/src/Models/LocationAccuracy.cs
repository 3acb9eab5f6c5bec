namespace GarmeRia.Device.Models
{
    public enum LocationAccuracy
    {
        /// <summary>
        /// The highest possible precision that is available
        /// </summary>
        Best = 0,
        /// <summary>
        /// Sits between Best and Medium in precision.
        /// </summary>
        High = 1,
        /// <summary>
        /// Accurate to within a few hundred meters.
        /// </summary>
        Medium = 2,
        /// <summary>
        /// Approximately accurate to within 1 kilometer.
        /// </summary>
        Low = 3,
        /// <summary>
        /// Approximately accurate to within 3 kilometers.
        /// </summary>
        Worst = 4,

        /// <summary>
        /// Numerically after Worst, so ordering comparisons on the values do not treat Default as a
        /// precision level.
        /// </summary>
        Default = 5
    }
}
