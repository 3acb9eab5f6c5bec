/*
 * Extends LogData with app, device and user sections. GetMessage returns Msg unchanged, and
 * GetExtraData adds the three sections to the base extra data under fixed keys.
 */
using System.Collections.Generic;
using GarmeRia.Core.Reporting;

namespace GarmeRia.NLog.SemaText
{
    public class SemaTextData : LogData
    {
        public SemaTextAppInfo App { get; set; }
        public SemaTextDeviceInfo Device { get; set; }
        public SemaTextUserInfo User { get; set; }

        public override string GetMessage()
        {
            return Msg;
        }

        public override IDictionary<string, object> GetExtraData()
        {
            // Base entries named App, Device or User are overwritten here, even with null.
            var ret = base.GetExtraData();
            ret["App"] = App;
            ret["Device"] = Device;
            ret["User"] = User;

            return ret;
        }
    }
}
