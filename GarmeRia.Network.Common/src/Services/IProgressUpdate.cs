using System;

namespace GarmeRia.Network.Common.Services
{
    /// <summary>
    /// Progress change types
    /// </summary>
    public enum ProgressChangedStatus
    {
        None,
        Start,
        Update,
        Finish
    }

    /// <summary>
    /// An interface to allow immediate events to
    /// send value to UI components without the need
    /// to marshall event back/forth
    /// </summary>
    public interface IProgressUpdate
    {
        /// <summary>
        /// percent is passed alongside the byte counts, so receivers need not divide themselves,
        /// and totalSize of zero is not their problem.
        /// </summary>
        void UpdateProgressStatus(ProgressChangedStatus status, long totalSize, long transfered, double progressPercent);
    }
}
