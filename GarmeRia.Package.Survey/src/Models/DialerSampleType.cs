using System.ComponentModel;

namespace GarmeRia.Package.Survey.Models
{
    /// <summary>
    /// Bit flags, so combined values below are ORed from single bits and tested with HasFlag. New
    /// single values must use unused powers of two.
    /// </summary>
    public enum DialerSampleType
    {
        /// <summary>
        /// Unknown or unsupported dialer type
        /// </summary>
        [Description("Unknown")]
        Unknown = 0,

        /// <summary>
        /// Used for in person survey
        /// </summary>
        [Description("In Person Survey")]
        Capi = 1,

        /// <summary>
        /// Use quavivio to provide random phone numbers to dial
        /// </summary>
        [Description("QuavivioSample")]
        QuavivioSample = 2,

        /// <summary>
        /// Allows remote receivers to manually input phone numbers during survey
        /// </summary>
        [Description("ManualInput")]
        ManualInput = 4,

        /// <summary>
        /// Single flag; its use is not described here.
        /// </summary>
        [Description("UniqueCodeInput")]
        UniqueCodeInput = 8,

        /// <summary>
        /// Use device phone dialer
        /// </summary>
        [Description("PhoneDialer")]
        PhoneDialer = 16,



        /// <summary>
        /// Use other dialer (WhatsApp etc)
        /// </summary>
        [Description("OtherDialer")]
        OtherDialer = 32,



        /// <summary>
        /// Use external dialer (Asterisk)
        /// </summary>
        [Description("ExternalDialer")]
        ExternalDialer = 64,





        /// <summary>
        /// Use device phone dialer and quavivio sample
        /// </summary>
        [Description("PhoneDialerQuavivioSample")]
        PhoneDialerQuavivioSample = QuavivioSample | PhoneDialer,


        /// <summary>
        /// Flag value 20.
        /// </summary>
        [Description("PhoneDialerManualInput")]
        PhoneDialerManualInput = PhoneDialer | ManualInput,


        /// <summary>
        /// Use other dialer and quavivio sampling
        /// </summary>
        [Description("OtherDialerQuavivioSample")]
        OtherDialerQuavivioSample = QuavivioSample | OtherDialer,

        /// <summary>
        /// Flag value 36.
        /// </summary>
        [Description("OtherDialerManualInput")]
        OtherDialerManualInput = OtherDialer | ManualInput,

        /// <summary>
        /// Use external dialer and quavivio sample
        /// </summary>
        [Description("ExternalDialerQuavivioSample")]
        ExternalDialerQuavivioSample = QuavivioSample | ExternalDialer,

        /// <summary>
        /// Flag value 68.
        /// </summary>
        [Description("ExternalDialerManualInput")]
        ExternalDialerManualInput = ExternalDialer | ManualInput,

        /// <summary>
        /// Flag value 72.
        /// </summary>
        [Description("ExternalDialerUniqueCodeInput")]
        ExternalDialerUniqueCodeInput = ExternalDialer | UniqueCodeInput
    }

}
