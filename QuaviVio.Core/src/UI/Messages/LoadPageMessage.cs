/*
 * Messages that ask for a page or a dialog to be loaded, each with a string dictionary of extra
 * data, plus an extension that turns a version-check response into an update-prompt dialog
 * message. Both message types copy the caller's entries into a new dictionary, so ExtraData is
 * never null and later changes to the caller's dictionary do not reach the message.
 */
using GarmeRia.Messaging.Common;
using System;
using System.Collections.Generic;

namespace QuaviVio.Core.UI.Messages
{
    public class LoadPageMessage : MessageBase
    {
        public PageView Page { get; }
        public IDictionary<string, string> ExtraData { get; }
        /// <summary>
        /// ForceRefresh starts false and is the only page option that can be set after
        /// construction.
        /// </summary>
        public bool ForceRefresh { get; set; } = false;

        public LoadPageMessage(PageView pageView, IDictionary<string, string> data = null)
        {
            Page = pageView;
            ExtraData = new Dictionary<string, string>();
            if (data != null)
            {
                foreach (string key in data.Keys)
                {
                    ExtraData.Add(key, data[key]);
                }
            }
        }
    }

    public class LoadDialogMessage : MessageBase
    {
        public EDialogView Dialog { get; }
        public IDictionary<string, string> ExtraData { get; }

        public LoadDialogMessage(EDialogView dialogView, IDictionary<string, string> data = null)
        {
            Dialog = dialogView;
            ExtraData = new Dictionary<string, string>();
            if (data != null)
            {
                foreach (string key in data.Keys)
                {
                    ExtraData.Add(key, data[key]);
                }
            }
        }
    }

    public static class LoadDialogMessageEasyConvert
    {
        /// <summary>
        /// Packs the response into the keys updateType, version and message; the first two hold the
        /// ToString text of their values, and message holds the response text as it is.
        /// </summary>
        public static LoadDialogMessage CreateLoadDialogMessage(this GarmeRia.Network.Common.Network.ResponseVersionCheck versionCheck)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("updateType", versionCheck.UpdateType.ToString());
            data.Add("version", versionCheck.Version.ToString());
            data.Add("message", versionCheck.Message);

            LoadDialogMessage message = new LoadDialogMessage(EDialogView.UpdatePrompt, data);
            return message;
        }
    }
}
