/*
 * Provides a do-nothing implementation of ITracker along with a shared set of event-name strings.
 * Configure and TrackEvent ignore their arguments, and GetSdkVersion reports "Unknown". All three
 * are virtual, so a derived tracker can override just the calls it supports. The constants group
 * names by flow: registration steps one to four, session start, login and password recovery,
 * survey start and end, web load problems, and friend invites.
 */
using System.Collections.Generic;

namespace GarmeRia.Tracker.Common
{
    public class BaseTracker : ITracker
    {
        /// <summary>
        /// Being const, these values are compiled into every assembly that uses them, so changing a
        /// value requires rebuilding those callers.
        /// </summary>
        public const string REGISTRATION_STEPONE_SUCCESS = "Registration_Stepone_Success";
        public const string SESSION_BEGIN_SUCCESS = "SessionBegin_Success";
        public const string REGISTRATION_STEPONE_ERROR = "Registration_Stepone_Error";

        public const string REGISTRATION_STEPTWO_ERROR = "Registration_StepTwo_Error";
        public const string REGISTRATION_STEPTWO_FRIEND = "Registration_StepTwo_Friend";
        public const string REGISTRATION_STEPTWO_SUCCESS = "Registration_StepTwo_Success";

        public const string REGISTRATION_STEPTHREE_RESEND = "Registration_StepThree_Resend";
        public const string REGISTRATION_STEPTHREE_SUCCESS = "Registration_StepThree_Success";

        public const string REGISTRATION_STEPFOUR_SUCCESS = "Registration_StepFour_Success";
        public const string REGISTRATION_STEPFOUR_ERROR = "Registration_StepFour_Error";

        public const string LOGIN_INCORRECTPASSWORD = "Login_IncorrectPassword";
        public const string LOGIN_SUCCESS = "Login_Success";
        public const string LOGIN_RECOVERPASSWORD_SENT = "Login_RecoverPassword_Sent";
        public const string LOGIN_RECOVERPASSWORD_SUCCESS = "Login_RecoverPassword_Success";

        public const string SURVEY_START = "Survey_Start";
        public const string SURVEY_END = "Survey_End";

        /// <summary>
        /// These three values drop the Survey_ prefix that their constant names carry.
        /// </summary>
        public const string SURVEY_WEB_DATA_TIME_OUT = "Web_Data_Time_Out";
        public const string SURVEY_WEB_LOAD_TIME_OUT = "Web_Load_Time_Out";
        public const string SURVEY_WEB_ERROR_DETECTED = "Web_Error_Detected";

        public const string INVITE_FRIEND_SHARE = "Invite_Friend_Share";
        public const string INVITE_FRIEND_COPY = "Invite_Friend_Copy";
        public const string INVITE_FRIEND_SEND = "Invite_Friend_Send";
        public const string INVITE_FRIEND_SUCCESS = "Invite_Friend_Success";

        /// <summary>
        /// Both empty bodies accept any input, null included, and return without effect.
        /// </summary>
        public virtual void Configure(IDictionary<string, string> configData) { }

        public virtual void TrackEvent(string eventName, IDictionary<string, string> keyValues) { }

        public virtual string GetSdkVersion()
        {
            return "Unknown";
        }
    }
}
