/*
 * Maps the progress of one step into a sub-range of a single progress display, so several steps
 * can share one bar. SetChunk picks the range, UpdateProgressStatus scales each report into it,
 * and Start and Finish jump to 0.0 and 1.0 whatever the range. Every display update is posted to
 * the UI thread.
 */
using System;
using GarmeRia.Network.Common.Services;
using GarmeRia.Device.Extensions;
using GarmeRia.UI.Common.Components;

namespace GarmeRia.Package.Survey.Subviews
{
    public class ProgressUpdateDynamic : IProgressUpdate
    {
        readonly IProgressDisplay _display;
        double _startChunk;
        double _endChunk = 1.0;
        /// <summary>
        /// With these defaults, reports pass through unscaled until SetChunk is called.
        /// </summary>
        double _gap = 1.0;

        public ProgressUpdateDynamic(IProgressDisplay display)
        {
            _display = display ?? throw new ArgumentNullException(nameof(display));
        }


        public void UpdateProgressStatus(ProgressChangedStatus status, long totalSize, long transfered, double progressPercent)
        {
            // Example: chunk 0.5–0.75 gives a gap of 0.25, so progressPercent 0.4 shows 0.5 + 0.4
            // × 0.25 = 0.6.
            var finalPercent = _startChunk + progressPercent * _gap;

            ThreadHelper.RunOnUiThread(() => _display.UpdateProgress(finalPercent));
        }


        public void Start()
        {
            ThreadHelper.RunOnUiThread(() => _display.UpdateProgress(0.0));
        }

        public void Finish()
        {
            ThreadHelper.RunOnUiThread(() => _display.UpdateProgress(1.0));
        }

        public void SetChunk(double start, double finish)
        {
            if (start < 0.0 || start > 1.0) { throw new ArgumentException($"{nameof(start)} (value {start}) cannot be less than 0.0 or more than 1.0"); }
            if (finish < 0.0 || finish > 1.0) { throw new ArgumentException($"{nameof(finish)} (value {finish}) cannot be less than 0.0 or more than 1.0"); }
            // Equal start and finish are allowed; the gap is then zero and every report shows
            // start.
            if (finish < start) { throw new ArgumentException($"{nameof(finish)} (value {finish}) must be greater than the value of start (value {start})"); }

            _startChunk = start;
            _endChunk = finish;
            _gap = _endChunk - _startChunk;
        }
    }
}
