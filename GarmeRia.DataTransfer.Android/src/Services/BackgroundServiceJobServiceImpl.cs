/*
 * Schedules and cancels a recurring Android background job through the system JobScheduler. Start
 * turns the given .NET service type into a component using the helper extension, then builds a
 * periodic job under the caller's job id that survives reboots, and submits it. Stop cancels by
 * the same id, so callers must pass matching ids to both. Periods shorter than the platform
 * minimum are raised to it first.
 */
using System;
using Android.App.Job;
using Android.App;
using Android.OS;
using Java.Lang;
using Java.Net;
using Android.Content;
using GarmeRia.Core;
using GarmeRia.Core.Services;

namespace GarmeRia.DataTransfer.Android.Services
{
    public class BackgroundServiceJobServiceImpl : IBackgroundServiceImpl
    {

        /// <summary>
        /// This is the floor applied to every requested period: 15 min × 60 s × 1000 ms = 900000.
        /// </summary>
        public const long MIN_RETRY_PERIOD_MS = 900000; // milliseconds in 15 min

        /// <summary>
        /// A request of 60000 ms is raised to 900000, while 1800000 is kept as given. Scheduling
        /// again with a jobId already in use replaces that job instead of adding a second one.
        /// </summary>
        public void Start(global::Android.Content.Context context, Type serviceToRun, int jobId, long retryEveryMs)
        {
            // If a shorter period is passed, it will still go to 15 min.
            if (retryEveryMs < MIN_RETRY_PERIOD_MS)
            {
                Log.Info("The shortest period Android Oreo and up allows is every 15 min.");
                retryEveryMs = MIN_RETRY_PERIOD_MS;
            }

            JobInfo.Builder builder = context.CreateJobBuilderUsingJobId(jobId, serviceToRun);

            // SetPersisted(true) keeps the job scheduled across device reboots.
            JobInfo jobInfo = builder.SetPeriodic(retryEveryMs)
                                     .SetPersisted(true)
                                     .Build();

            JobScheduler jobScheduler = (JobScheduler)context.GetSystemService(global::Android.Content.Context.JobSchedulerService);
            int resultCode = jobScheduler.Schedule(jobInfo);

            // A failed schedule is only logged, so the caller gets no error and nothing tries
            // again.
            if (resultCode != JobScheduler.ResultSuccess)
            {
                Log.Error("!!! Job Not Scheduled !!!");
            }
        }

        /// <summary>
        /// Identifies the job by id alone, so it needs the jobId that was passed to Start.
        /// </summary>
        public void Stop(global::Android.Content.Context context, int jobId)
        {
            JobScheduler jobScheduler = (JobScheduler)context.GetSystemService(global::Android.Content.Context.JobSchedulerService);
            jobScheduler.Cancel(jobId);
        }
    }

    static class BackgroundServiceJobServiceImplHelper
    {
        /// <summary>
        /// Creates the job builder using job identifier.
        /// </summary>
        /// <returns>The job builder using job identifier.</returns>
        /// <param name="context">Context.</param>
        /// <param name="jobId">Job identifier.</param>
        public static JobInfo.Builder CreateJobBuilderUsingJobId(this global::Android.Content.Context context, int jobId, Type jobType)
        {
            // Android starts this Java class when the job runs, so jobType should be the job
            // service that handles the work.
            Java.Lang.Class serviceClass = Java.Lang.Class.FromType(jobType);
            ComponentName serviceComponent = new ComponentName(context, serviceClass);
            return new JobInfo.Builder(jobId, serviceComponent);
        }
    }

}
