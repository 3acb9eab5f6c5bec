/*
 * Holds one protocol buffers message of 44 fields, numbered 1 to 44, together with the
 * Google.Protobuf plumbing to copy, compare, hash, print, size, write, merge and parse it. Scalars
 * and strings sit in private fields whose defaults (0, false, empty string) are never written to
 * the wire. Repeated and map fields are readonly collections that callers change in place, while
 * SuccessAction and FailAction are nested Nextaction messages that stay null until they are set,
 * merged or parsed. Writing runs WriteTo, then WriteRawMessage, then InternalWriteTo, and
 * CalculateSize must predict exactly the bytes that path emits. Reading runs Parser or
 * MergeFrom(CodedInputStream), then ReadRawMessage, then InternalMergeFrom, which dispatches on
 * each wire tag and keeps tags it does not know in _unknownFields so they survive a round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

    /// <summary>
    /// The debugger shows the result of ToString, which is JSON text, and the nq specifier drops
    /// the surrounding quotes, so inspecting an instance prints its field values rather than the
    /// type name.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
    public sealed class Conjointactions : pb::IMessage<Conjointactions>
        , pb::IBufferMessage
    {
        /// <summary>
        /// One shared parser for the whole type. Its factory lambda builds a fresh empty instance
        /// for every parse, so parsed messages never share collections or nested messages with each
        /// other.
        /// </summary>
        private static readonly pb::MessageParser<Conjointactions> _parser = new pb::MessageParser<Conjointactions>(() => new Conjointactions());
        /// <summary>
        /// Collects fields read from the wire whose tags this type does not recognise. It stays
        /// null until the first such tag arrives, which is why each use goes through a null check
        /// or a static UnknownFieldSet helper instead of calling members on it directly.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<Conjointactions> Parser { get { return _parser; } }

        /// <summary>
        /// Looks up this message's descriptor by its position, 15, in the message list of
        /// QuavivioReflection's file descriptor. That index has to match where this message sits in
        /// that list, or descriptor-driven code such as JSON formatting would read the wrong field
        /// layout.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
            get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[15]; }
        }

        /// <summary>
        /// This explicit interface member lets code that holds only an IMessage reach the same
        /// static descriptor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        #region Constructors
        /// <summary>
        /// A new instance starts with every scalar at its default, every string as "", every
        /// collection empty and both nested messages null, which is the same state as parsing zero
        /// bytes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public Conjointactions() {
        }

        /// <summary>
        /// The other argument must be non-null, because its fields are read directly and a null
        /// reference would throw NullReferenceException on the first access.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public Conjointactions(Conjointactions other) : this() {
            // Scalars and strings are assigned as they are. Strings are immutable in .NET, so
            // sharing the same string instance between the source and the copy cannot leak a
            // change from one to the other.
            enableVersioning_ = other.enableVersioning_;
            cardsPerSet_ = other.cardsPerSet_;
            setsPerUser_ = other.setsPerUser_;
            setsPerVersion_ = other.setsPerVersion_;
            versionsPerUser_ = other.versionsPerUser_;
            // RepeatedField.Clone builds a new list and also clones message elements, so later
            // additions or edits to the copy's Attributes do not show up in the source.
            attributes_ = other.attributes_.Clone();
            exemptions_ = other.exemptions_.Clone();
            defaultAnswerLoops_ = other.defaultAnswerLoops_.Clone();
            intervalMin_ = other.intervalMin_;
            maxCompletes_ = other.maxCompletes_;
            userDemographicField_ = other.userDemographicField_;
            useMatchedValue_ = other.useMatchedValue_;
            isUnlimited_ = other.isUnlimited_;
            nextActionType_ = other.nextActionType_;
            tempId_ = other.tempId_;
            pollQuestionInstanceId_ = other.pollQuestionInstanceId_;
            message_ = other.message_;
            // The map is cloned rather than shared, because the field is readonly and a shared map
            // would tie the two instances together for every later change.
            langMessages_ = other.langMessages_.Clone();
            loopActionOptions_ = other.loopActionOptions_.Clone();
            userPollInstanceState_ = other.userPollInstanceState_;
            resendMessages_ = other.resendMessages_.Clone();
            multiMatchMessages_ = other.multiMatchMessages_.Clone();
            exceedMaxMessages_ = other.exceedMaxMessages_.Clone();
            exceedMinMessages_ = other.exceedMinMessages_.Clone();
            nextActions_ = other.nextActions_.Clone();
            carrierTopups_ = other.carrierTopups_.Clone();
            // The null check keeps an absent nested message absent in the copy. Building an empty
            // Nextaction here instead would make the copy write tag 218 with length 0, so it would
            // serialize differently from the source.
            successAction_ = other.successAction_ != null ? other.successAction_.Clone() : null;
            failAction_ = other.failAction_ != null ? other.failAction_.Clone() : null;
            topupAmount_ = other.topupAmount_;
            currency_ = other.currency_;
            culture_ = other.culture_;
            url_ = other.url_;
            isEndPollMessage_ = other.isEndPollMessage_;
            oneReachTriggerFields_ = other.oneReachTriggerFields_.Clone();
            oneReachApiUrl_ = other.oneReachApiUrl_;
            accountId_ = other.accountId_;
            apiKey_ = other.apiKey_;
            optin_ = other.optin_;
            initiateUserPollIds_ = other.initiateUserPollIds_.Clone();
            initiateUserPollIntervalMins_ = other.initiateUserPollIntervalMins_.Clone();
            questionName_ = other.questionName_;
            maxLoops_ = other.maxLoops_;
            randomize_ = other.randomize_;
            id_ = other.id_;
            // Carries over fields that were parsed but not recognised, so the copy writes the same
            // extra data as the source when it is serialized.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }
        #endregion

        /// <summary>
        /// Makes a deep copy through the copy constructor. Use it before handing an instance to
        /// code that may change it, because the collection properties cannot be swapped out, only
        /// mutated.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public Conjointactions Clone() {
            return new Conjointactions(this);
        }

        /// <summary>Field number for the "EnableVersioning" field.</summary>
        public const int EnableVersioningFieldNumber = 1;
        /// <summary>
        /// On the wire this is tag 8 (field 1 shifted left by 3, with wire type 0 for varint)
        /// followed by one byte. False is the default and is never written, so an explicit false
        /// and a missing field read back the same.
        /// </summary>
        private bool enableVersioning_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool EnableVersioning {
            get { return enableVersioning_; }
            set {
                enableVersioning_ = value;
            }
        }

        /// <summary>Field number for the "CardsPerSet" field.</summary>
        public const int CardsPerSetFieldNumber = 2;
        /// <summary>
        /// Written under tag 16, which is 2 &lt;&lt; 3 | 0. Int64 uses a plain varint, not zigzag,
        /// so a negative value such as -1 always takes 10 bytes, while zero is left out entirely.
        /// </summary>
        private long cardsPerSet_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public long CardsPerSet {
            get { return cardsPerSet_; }
            set {
                cardsPerSet_ = value;
            }
        }

        /// <summary>Field number for the "SetsPerUser" field.</summary>
        public const int SetsPerUserFieldNumber = 3;
        /// <summary>
        /// Written under tag 24 (3 &lt;&lt; 3). For example, 300 needs two varint bytes, so the
        /// field costs 1 + 2 = 3 bytes in total.
        /// </summary>
        private long setsPerUser_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public long SetsPerUser {
            get { return setsPerUser_; }
            set {
                setsPerUser_ = value;
            }
        }

        /// <summary>Field number for the "SetsPerVersion" field.</summary>
        public const int SetsPerVersionFieldNumber = 4;
        /// <summary>
        /// Written under tag 32 (4 &lt;&lt; 3). As with the other scalars, a value of 0 cannot be
        /// told apart from a missing field after a round trip.
        /// </summary>
        private long setsPerVersion_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public long SetsPerVersion {
            get { return setsPerVersion_; }
            set {
                setsPerVersion_ = value;
            }
        }

        /// <summary>Field number for the "VersionsPerUser" field.</summary>
        public const int VersionsPerUserFieldNumber = 5;
        /// <summary>
        /// Written under tag 40 (5 &lt;&lt; 3). The field uses the same int64 varint rules as the
        /// other long fields in this message.
        /// </summary>
        private long versionsPerUser_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public long VersionsPerUser {
            get { return versionsPerUser_; }
            set {
                versionsPerUser_ = value;
            }
        }

        /// <summary>Field number for the "Attributes" field.</summary>
        public const int AttributesFieldNumber = 6;
        /// <summary>
        /// The element codec uses tag 50, which is 6 &lt;&lt; 3 | 2, wire type 2 meaning
        /// length-delimited. Each Attributes element is written as its own tag, length and body,
        /// and is read back with Attributes.Parser.
        /// </summary>
        private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Attributes> _repeated_attributes_codec
            = pb::FieldCodec.ForMessage(50, global::QuaviVio.MobileWeb.gRPCService.Attributes.Parser);
        /// <summary>
        /// This field is readonly and exposed only through a getter, so callers add, remove or
        /// clear items in place but can never replace the list. RepeatedField throws if a null
        /// element is added.
        /// </summary>
        private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Attributes> attributes_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Attributes>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Attributes> Attributes {
            get { return attributes_; }
        }

        /// <summary>Field number for the "Exemptions" field.</summary>
        public const int ExemptionsFieldNumber = 7;
        /// <summary>
        /// Uses tag 58 (7 &lt;&lt; 3 | 2), with one length-delimited record per Exemptions element.
        /// </summary>
        private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Exemptions> _repeated_exemptions_codec
            = pb::FieldCodec.ForMessage(58, global::QuaviVio.MobileWeb.gRPCService.Exemptions.Parser);
        private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Exemptions> exemptions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Exemptions>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Exemptions> Exemptions {
            get { return exemptions_; }
        }

        /// <summary>Field number for the "DefaultAnswerLoops" field.</summary>
        public const int DefaultAnswerLoopsFieldNumber = 8;
        /// <summary>
        /// Uses tag 66 (8 &lt;&lt; 3 | 2), with one length-delimited record per Defaultanswerloops
        /// element.
        /// </summary>
        private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Defaultanswerloops> _repeated_defaultAnswerLoops_codec
            = pb::FieldCodec.ForMessage(66, global::QuaviVio.MobileWeb.gRPCService.Defaultanswerloops.Parser);
        private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Defaultanswerloops> defaultAnswerLoops_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Defaultanswerloops>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Defaultanswerloops> DefaultAnswerLoops {
            get { return defaultAnswerLoops_; }
        }

        /// <summary>Field number for the "IntervalMin" field.</summary>
        public const int IntervalMinFieldNumber = 9;
        /// <summary>
        /// Written under tag 72 (9 &lt;&lt; 3) as an int64 varint, and omitted when it is 0.
        /// </summary>
        private long intervalMin_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public long IntervalMin {
            get { return intervalMin_; }
            set {
                intervalMin_ = value;
            }
        }

        /// <summary>Field number for the "MaxCompletes" field.</summary>
        public const int MaxCompletesFieldNumber = 10;
        /// <summary>
        /// Written under tag 80 (10 &lt;&lt; 3) as an int64 varint, and omitted when it is 0.
        /// </summary>
        private long maxCompletes_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public long MaxCompletes {
            get { return maxCompletes_; }
            set {
                maxCompletes_ = value;
            }
        }

        /// <summary>Field number for the "UserDemographicField" field.</summary>
        public const int UserDemographicFieldFieldNumber = 11;
        /// <summary>
        /// Written under tag 90 (11 &lt;&lt; 3 | 2) as a length prefix followed by UTF-8 bytes. For
        /// example, "abc" costs 1 tag byte + 1 length byte + 3 data bytes = 5, and "" is not
        /// written at all.
        /// </summary>
        private string userDemographicField_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string UserDemographicField {
            get { return userDemographicField_; }
            set {
                // CheckNotNull throws ArgumentNullException for null, so the field never holds
                // null and the .Length checks elsewhere cannot fail. To clear the field, assign
                // "".
                userDemographicField_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "UseMatchedValue" field.</summary>
        public const int UseMatchedValueFieldNumber = 12;
        /// <summary>
        /// Written under tag 96 (12 &lt;&lt; 3) as one byte, and only when the value is true.
        /// </summary>
        private bool useMatchedValue_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool UseMatchedValue {
            get { return useMatchedValue_; }
            set {
                useMatchedValue_ = value;
            }
        }

        /// <summary>Field number for the "IsUnlimited" field.</summary>
        public const int IsUnlimitedFieldNumber = 13;
        /// <summary>
        /// Written under tag 104 (13 &lt;&lt; 3) as one byte, and only when the value is true.
        /// </summary>
        private bool isUnlimited_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool IsUnlimited {
            get { return isUnlimited_; }
            set {
                isUnlimited_ = value;
            }
        }

        /// <summary>Field number for the "NextActionType" field.</summary>
        public const int NextActionTypeFieldNumber = 14;
        /// <summary>
        /// Written under tag 114 (14 &lt;&lt; 3 | 2) as a length-prefixed UTF-8 string. Null is
        /// rejected by the setter, just as for every other string field here.
        /// </summary>
        private string nextActionType_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string NextActionType {
            get { return nextActionType_; }
            set {
                nextActionType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "TempId" field.</summary>
        public const int TempIdFieldNumber = 15;
        /// <summary>
        /// Tag 122 (15 &lt;&lt; 3 | 2) is the largest tag in this message that fits in a single
        /// byte. From field 16 onward each tag takes two varint bytes, which is why CalculateSize
        /// switches from "1 +" to "2 +".
        /// </summary>
        private string tempId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string TempId {
            get { return tempId_; }
            set {
                tempId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "PollQuestionInstanceId" field.</summary>
        public const int PollQuestionInstanceIdFieldNumber = 16;
        /// <summary>
        /// Its tag is 128 (16 &lt;&lt; 3 | 0), which as a varint is the two bytes 128, 1. The value
        /// is an unsigned varint, so values of 2^63 and above take 10 bytes.
        /// </summary>
        private ulong pollQuestionInstanceId_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ulong PollQuestionInstanceId {
            get { return pollQuestionInstanceId_; }
            set {
                pollQuestionInstanceId_ = value;
            }
        }

        /// <summary>Field number for the "Message" field.</summary>
        public const int MessageFieldNumber = 17;
        /// <summary>
        /// Its tag is 138 (17 &lt;&lt; 3 | 2), which is written as the bytes 138, 1. Like the other
        /// strings, the value is omitted when empty.
        /// </summary>
        private string message_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string Message {
            get { return message_; }
            set {
                message_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "LangMessages" field.</summary>
        public const int LangMessagesFieldNumber = 18;
        /// <summary>
        /// Each map entry is written as a small nested message under outer tag 146 (18 &lt;&lt; 3 |
        /// 2). Inside that entry the key uses tag 10 (field 1, length-delimited) and the value uses
        /// tag 18 (field 2, length-delimited).
        /// </summary>
        private static readonly pbc::MapField<string, string>.Codec _map_langMessages_codec
            = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 146);
        /// <summary>
        /// Assigning to an existing key replaces its value. Equality and hashing depend on the keys
        /// and values, not on the order in which they were inserted.
        /// </summary>
        private readonly pbc::MapField<string, string> langMessages_ = new pbc::MapField<string, string>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::MapField<string, string> LangMessages {
            get { return langMessages_; }
        }

        /// <summary>Field number for the "LoopActionOptions" field.</summary>
        public const int LoopActionOptionsFieldNumber = 19;
        /// <summary>
        /// Uses tag 154 (19 &lt;&lt; 3 | 2), which is written as the bytes 154, 1, once for each
        /// Loopactionoptions element.
        /// </summary>
        private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions> _repeated_loopActionOptions_codec
            = pb::FieldCodec.ForMessage(154, global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions.Parser);
        private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions> loopActionOptions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions> LoopActionOptions {
            get { return loopActionOptions_; }
        }

        /// <summary>Field number for the "UserPollInstanceState" field.</summary>
        public const int UserPollInstanceStateFieldNumber = 20;
        /// <summary>
        /// Its tag is 162 (20 &lt;&lt; 3 | 2), which is written as the bytes 162, 1. The value is
        /// omitted when it equals "".
        /// </summary>
        private string userPollInstanceState_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string UserPollInstanceState {
            get { return userPollInstanceState_; }
            set {
                userPollInstanceState_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "ResendMessages" field.</summary>
        public const int ResendMessagesFieldNumber = 21;
        /// <summary>
        /// Entries use outer tag 170 (21 &lt;&lt; 3 | 2). Inside each entry the uint key uses
        /// varint tag 8 (field 1, wire type 0) and the string value uses tag 18.
        /// </summary>
        private static readonly pbc::MapField<uint, string>.Codec _map_resendMessages_codec
            = new pbc::MapField<uint, string>.Codec(pb::FieldCodec.ForUInt32(8, 0), pb::FieldCodec.ForString(18, ""), 170);
        /// <summary>
        /// For example, the entry {3: "x"} becomes an entry body of 8, 3, 18, 1, 'x', which is 5
        /// bytes, written after the outer tag bytes 170, 1 and a length byte of 5.
        /// </summary>
        private readonly pbc::MapField<uint, string> resendMessages_ = new pbc::MapField<uint, string>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::MapField<uint, string> ResendMessages {
            get { return resendMessages_; }
        }

        /// <summary>Field number for the "MultiMatchMessages" field.</summary>
        public const int MultiMatchMessagesFieldNumber = 22;
        /// <summary>
        /// Uses the same uint-to-string entry layout as ResendMessages, under outer tag 178 (22
        /// &lt;&lt; 3 | 2).
        /// </summary>
        private static readonly pbc::MapField<uint, string>.Codec _map_multiMatchMessages_codec
            = new pbc::MapField<uint, string>.Codec(pb::FieldCodec.ForUInt32(8, 0), pb::FieldCodec.ForString(18, ""), 178);
        private readonly pbc::MapField<uint, string> multiMatchMessages_ = new pbc::MapField<uint, string>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::MapField<uint, string> MultiMatchMessages {
            get { return multiMatchMessages_; }
        }

        /// <summary>Field number for the "ExceedMaxMessages" field.</summary>
        public const int ExceedMaxMessagesFieldNumber = 23;
        /// <summary>
        /// Uses the same uint-to-string entry layout, under outer tag 186 (23 &lt;&lt; 3 | 2).
        /// </summary>
        private static readonly pbc::MapField<uint, string>.Codec _map_exceedMaxMessages_codec
            = new pbc::MapField<uint, string>.Codec(pb::FieldCodec.ForUInt32(8, 0), pb::FieldCodec.ForString(18, ""), 186);
        private readonly pbc::MapField<uint, string> exceedMaxMessages_ = new pbc::MapField<uint, string>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::MapField<uint, string> ExceedMaxMessages {
            get { return exceedMaxMessages_; }
        }

        /// <summary>Field number for the "ExceedMinMessages" field.</summary>
        public const int ExceedMinMessagesFieldNumber = 24;
        /// <summary>
        /// Uses the same uint-to-string entry layout, under outer tag 194 (24 &lt;&lt; 3 | 2).
        /// </summary>
        private static readonly pbc::MapField<uint, string>.Codec _map_exceedMinMessages_codec
            = new pbc::MapField<uint, string>.Codec(pb::FieldCodec.ForUInt32(8, 0), pb::FieldCodec.ForString(18, ""), 194);
        private readonly pbc::MapField<uint, string> exceedMinMessages_ = new pbc::MapField<uint, string>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::MapField<uint, string> ExceedMinMessages {
            get { return exceedMinMessages_; }
        }

        /// <summary>Field number for the "NextActions" field.</summary>
        public const int NextActionsFieldNumber = 25;
        /// <summary>
        /// Uses tag 202 (25 &lt;&lt; 3 | 2). The list holds the same Nextaction type that
        /// SuccessAction and FailAction hold singly.
        /// </summary>
        private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Nextaction> _repeated_nextActions_codec
            = pb::FieldCodec.ForMessage(202, global::QuaviVio.MobileWeb.gRPCService.Nextaction.Parser);
        private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> nextActions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> NextActions {
            get { return nextActions_; }
        }

        /// <summary>Field number for the "CarrierTopups" field.</summary>
        public const int CarrierTopupsFieldNumber = 26;
        /// <summary>
        /// Uses tag 210 (26 &lt;&lt; 3 | 2), written as the bytes 210, 1, once for each
        /// Carriertopups element.
        /// </summary>
        private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Carriertopups> _repeated_carrierTopups_codec
            = pb::FieldCodec.ForMessage(210, global::QuaviVio.MobileWeb.gRPCService.Carriertopups.Parser);
        private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Carriertopups> carrierTopups_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Carriertopups>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Carriertopups> CarrierTopups {
            get { return carrierTopups_; }
        }

        /// <summary>Field number for the "SuccessAction" field.</summary>
        public const int SuccessActionFieldNumber = 27;
        /// <summary>
        /// This singular nested message uses null to mean absent and is written under tag 218 (27
        /// &lt;&lt; 3 | 2). An empty non-null instance still writes its tag and a zero length, so
        /// it comes back non-null after parsing.
        /// </summary>
        private global::QuaviVio.MobileWeb.gRPCService.Nextaction successAction_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::QuaviVio.MobileWeb.gRPCService.Nextaction SuccessAction {
            get { return successAction_; }
            set {
                // The setter accepts null, which clears the field so that it is no longer written,
                // hashed or merged.
                successAction_ = value;
            }
        }

        /// <summary>Field number for the "FailAction" field.</summary>
        public const int FailActionFieldNumber = 28;
        /// <summary>
        /// This field follows the same rules as SuccessAction but uses tag 226 (28 &lt;&lt; 3 | 2).
        /// </summary>
        private global::QuaviVio.MobileWeb.gRPCService.Nextaction failAction_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::QuaviVio.MobileWeb.gRPCService.Nextaction FailAction {
            get { return failAction_; }
            set {
                failAction_ = value;
            }
        }

        /// <summary>Field number for the "TopupAmount" field.</summary>
        public const int TopupAmountFieldNumber = 29;
        /// <summary>
        /// Written under tag 233 (29 &lt;&lt; 3 | 1, where wire type 1 is a fixed 64-bit value).
        /// Every non-zero value costs exactly 2 + 8 = 10 bytes, whatever its size.
        /// </summary>
        private double topupAmount_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public double TopupAmount {
            get { return topupAmount_; }
            set {
                topupAmount_ = value;
            }
        }

        /// <summary>Field number for the "Currency" field.</summary>
        public const int CurrencyFieldNumber = 30;
        /// <summary>
        /// Its tag is 242 (30 &lt;&lt; 3 | 2), written as the bytes 242, 1, and the field is
        /// omitted when it is empty.
        /// </summary>
        private string currency_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string Currency {
            get { return currency_; }
            set {
                currency_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "Culture" field.</summary>
        public const int CultureFieldNumber = 31;
        /// <summary>
        /// Its tag is 250 (31 &lt;&lt; 3 | 2), written as the bytes 250, 1, and the field is
        /// omitted when it is empty.
        /// </summary>
        private string culture_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string Culture {
            get { return culture_; }
            set {
                culture_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "Url" field.</summary>
        public const int UrlFieldNumber = 32;
        /// <summary>
        /// Its tag is 258 (32 &lt;&lt; 3 | 2). Since 258 = 2 × 128 + 2, its varint bytes are 130,
        /// 2.
        /// </summary>
        private string url_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string Url {
            get { return url_; }
            set {
                url_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "IsEndPollMessage" field.</summary>
        public const int IsEndPollMessageFieldNumber = 33;
        /// <summary>
        /// Its tag is 264 (33 &lt;&lt; 3 | 0). Since 264 mod 128 = 8, the first byte is 8 | 0x80 =
        /// 136, and the varint bytes are 136, 2.
        /// </summary>
        private bool isEndPollMessage_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool IsEndPollMessage {
            get { return isEndPollMessage_; }
            set {
                isEndPollMessage_ = value;
            }
        }

        /// <summary>Field number for the "OneReachTriggerFields" field.</summary>
        public const int OneReachTriggerFieldsFieldNumber = 34;
        /// <summary>
        /// Uses the same string-to-string entry layout as LangMessages, under outer tag 274 (34
        /// &lt;&lt; 3 | 2), which is written as the bytes 146, 2.
        /// </summary>
        private static readonly pbc::MapField<string, string>.Codec _map_oneReachTriggerFields_codec
            = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 274);
        private readonly pbc::MapField<string, string> oneReachTriggerFields_ = new pbc::MapField<string, string>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::MapField<string, string> OneReachTriggerFields {
            get { return oneReachTriggerFields_; }
        }

        /// <summary>Field number for the "OneReachApiUrl" field.</summary>
        public const int OneReachApiUrlFieldNumber = 35;
        /// <summary>
        /// Its tag is 282 (35 &lt;&lt; 3 | 2), written as the bytes 154, 2.
        /// </summary>
        private string oneReachApiUrl_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string OneReachApiUrl {
            get { return oneReachApiUrl_; }
            set {
                oneReachApiUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "AccountId" field.</summary>
        public const int AccountIdFieldNumber = 36;
        /// <summary>
        /// Its tag is 290 (36 &lt;&lt; 3 | 2), written as the bytes 162, 2.
        /// </summary>
        private string accountId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string AccountId {
            get { return accountId_; }
            set {
                accountId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "ApiKey" field.</summary>
        public const int ApiKeyFieldNumber = 37;
        /// <summary>
        /// Its tag is 298 (37 &lt;&lt; 3 | 2), written as the bytes 170, 2. The value is stored and
        /// printed as ordinary text, including in the JSON that ToString returns.
        /// </summary>
        private string apiKey_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string ApiKey {
            get { return apiKey_; }
            set {
                apiKey_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "Optin" field.</summary>
        public const int OptinFieldNumber = 38;
        /// <summary>
        /// Its tag is 304 (38 &lt;&lt; 3 | 0), written as the bytes 176, 2, followed by one byte
        /// when the value is true.
        /// </summary>
        private bool optin_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Optin {
            get { return optin_; }
            set {
                optin_ = value;
            }
        }

        /// <summary>Field number for the "InitiateUserPollIds" field.</summary>
        public const int InitiateUserPollIdsFieldNumber = 39;
        /// <summary>
        /// The codec tag 314 (39 &lt;&lt; 3 | 2) marks a packed list, in which all values share one
        /// length-delimited block. For example, [1, 300] costs 2 tag bytes + 1 length byte + (1 +
        /// 2) value bytes = 6 bytes.
        /// </summary>
        private static readonly pb::FieldCodec<ulong> _repeated_initiateUserPollIds_codec
            = pb::FieldCodec.ForUInt64(314);
        /// <summary>
        /// When parsing, the list accepts both the packed form (tag 314) and one-value-per-tag form
        /// (tag 312), so both encodings of the same list read back equal.
        /// </summary>
        private readonly pbc::RepeatedField<ulong> initiateUserPollIds_ = new pbc::RepeatedField<ulong>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<ulong> InitiateUserPollIds {
            get { return initiateUserPollIds_; }
        }

        /// <summary>Field number for the "InitiateUserPollIntervalMins" field.</summary>
        public const int InitiateUserPollIntervalMinsFieldNumber = 40;
        /// <summary>
        /// This is a packed uint64 list under tag 322 (40 &lt;&lt; 3 | 2), encoded the same way as
        /// InitiateUserPollIds.
        /// </summary>
        private static readonly pb::FieldCodec<ulong> _repeated_initiateUserPollIntervalMins_codec
            = pb::FieldCodec.ForUInt64(322);
        private readonly pbc::RepeatedField<ulong> initiateUserPollIntervalMins_ = new pbc::RepeatedField<ulong>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<ulong> InitiateUserPollIntervalMins {
            get { return initiateUserPollIntervalMins_; }
        }

        /// <summary>Field number for the "QuestionName" field.</summary>
        public const int QuestionNameFieldNumber = 41;
        /// <summary>
        /// Its tag is 330 (41 &lt;&lt; 3 | 2), written as the bytes 202, 2.
        /// </summary>
        private string questionName_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string QuestionName {
            get { return questionName_; }
            set {
                questionName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "MaxLoops" field.</summary>
        public const int MaxLoopsFieldNumber = 42;
        /// <summary>
        /// Its tag is 336 (42 &lt;&lt; 3 | 0), written as the bytes 208, 2, followed by an int64
        /// varint.
        /// </summary>
        private long maxLoops_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public long MaxLoops {
            get { return maxLoops_; }
            set {
                maxLoops_ = value;
            }
        }

        /// <summary>Field number for the "Randomize" field.</summary>
        public const int RandomizeFieldNumber = 43;
        /// <summary>
        /// Its tag is 344 (43 &lt;&lt; 3 | 0), written as the bytes 216, 2.
        /// </summary>
        private bool randomize_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Randomize {
            get { return randomize_; }
            set {
                randomize_ = value;
            }
        }

        /// <summary>Field number for the "Id" field.</summary>
        public const int IdFieldNumber = 44;
        /// <summary>
        /// Its tag is 352 (44 &lt;&lt; 3 | 0), written as the bytes 224, 2. This is the highest
        /// field number, so it is the last known field written.
        /// </summary>
        private ulong id_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ulong Id {
            get { return id_; }
            set {
                id_ = value;
            }
        }

        /// <summary>
        /// The as cast gives null for any other type, so comparing with a string or another message
        /// type reaches the null check and returns false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
            return Equals(other as Conjointactions);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(Conjointactions other) {
            // Null is never equal to an instance, and the same reference is equal to itself
            // without checking any fields.
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Fields are compared in field-number order, and the first difference returns false.
            // Because defaults are not tracked as "set", an explicit 0 and a field never assigned
            // compare equal.
            if (EnableVersioning != other.EnableVersioning) return false;
            if (CardsPerSet != other.CardsPerSet) return false;
            if (SetsPerUser != other.SetsPerUser) return false;
            if (SetsPerVersion != other.SetsPerVersion) return false;
            if (VersionsPerUser != other.VersionsPerUser) return false;
            // Repeated fields are compared element by element in order, so the same items in a
            // different order are unequal.
            if(!attributes_.Equals(other.attributes_)) return false;
            if(!exemptions_.Equals(other.exemptions_)) return false;
            if(!defaultAnswerLoops_.Equals(other.defaultAnswerLoops_)) return false;
            if (IntervalMin != other.IntervalMin) return false;
            if (MaxCompletes != other.MaxCompletes) return false;
            if (UserDemographicField != other.UserDemographicField) return false;
            if (UseMatchedValue != other.UseMatchedValue) return false;
            if (IsUnlimited != other.IsUnlimited) return false;
            if (NextActionType != other.NextActionType) return false;
            if (TempId != other.TempId) return false;
            if (PollQuestionInstanceId != other.PollQuestionInstanceId) return false;
            if (Message != other.Message) return false;
            // Map equality checks the key sets and the value for each key. Insertion order does
            // not matter.
            if (!LangMessages.Equals(other.LangMessages)) return false;
            if(!loopActionOptions_.Equals(other.loopActionOptions_)) return false;
            if (UserPollInstanceState != other.UserPollInstanceState) return false;
            if (!ResendMessages.Equals(other.ResendMessages)) return false;
            if (!MultiMatchMessages.Equals(other.MultiMatchMessages)) return false;
            if (!ExceedMaxMessages.Equals(other.ExceedMaxMessages)) return false;
            if (!ExceedMinMessages.Equals(other.ExceedMinMessages)) return false;
            if(!nextActions_.Equals(other.nextActions_)) return false;
            if(!carrierTopups_.Equals(other.carrierTopups_)) return false;
            // object.Equals treats two nulls as equal and a single null as unequal. Otherwise it
            // defers to Nextaction's own Equals.
            if (!object.Equals(SuccessAction, other.SuccessAction)) return false;
            if (!object.Equals(FailAction, other.FailAction)) return false;
            // The bitwise comparer compares the raw bits of the double, so two NaN values with the
            // same bits are equal, while 0.0 and -0.0 are not.
            if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(TopupAmount, other.TopupAmount)) return false;
            if (Currency != other.Currency) return false;
            if (Culture != other.Culture) return false;
            if (Url != other.Url) return false;
            if (IsEndPollMessage != other.IsEndPollMessage) return false;
            if (!OneReachTriggerFields.Equals(other.OneReachTriggerFields)) return false;
            if (OneReachApiUrl != other.OneReachApiUrl) return false;
            if (AccountId != other.AccountId) return false;
            if (ApiKey != other.ApiKey) return false;
            if (Optin != other.Optin) return false;
            if(!initiateUserPollIds_.Equals(other.initiateUserPollIds_)) return false;
            if(!initiateUserPollIntervalMins_.Equals(other.initiateUserPollIntervalMins_)) return false;
            if (QuestionName != other.QuestionName) return false;
            if (MaxLoops != other.MaxLoops) return false;
            if (Randomize != other.Randomize) return false;
            if (Id != other.Id) return false;
            // Unparsed extra fields also take part in the comparison. Two messages with the same
            // known fields but different unknown tags from the wire are unequal.
            return Equals(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// The hash starts at 1 and XORs in the hash of each field that differs from its default.
        /// Default fields are skipped because Equals treats them the same as absent ones, which
        /// keeps equal messages at equal hashes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
            int hash = 1;
            if (EnableVersioning != false) hash ^= EnableVersioning.GetHashCode();
            if (CardsPerSet != 0L) hash ^= CardsPerSet.GetHashCode();
            if (SetsPerUser != 0L) hash ^= SetsPerUser.GetHashCode();
            if (SetsPerVersion != 0L) hash ^= SetsPerVersion.GetHashCode();
            if (VersionsPerUser != 0L) hash ^= VersionsPerUser.GetHashCode();
            // Collections are hashed whether or not they are empty, and their hashes are built
            // from their elements, so equal lists or maps add the same amount.
            hash ^= attributes_.GetHashCode();
            hash ^= exemptions_.GetHashCode();
            hash ^= defaultAnswerLoops_.GetHashCode();
            if (IntervalMin != 0L) hash ^= IntervalMin.GetHashCode();
            if (MaxCompletes != 0L) hash ^= MaxCompletes.GetHashCode();
            if (UserDemographicField.Length != 0) hash ^= UserDemographicField.GetHashCode();
            if (UseMatchedValue != false) hash ^= UseMatchedValue.GetHashCode();
            if (IsUnlimited != false) hash ^= IsUnlimited.GetHashCode();
            if (NextActionType.Length != 0) hash ^= NextActionType.GetHashCode();
            if (TempId.Length != 0) hash ^= TempId.GetHashCode();
            if (PollQuestionInstanceId != 0UL) hash ^= PollQuestionInstanceId.GetHashCode();
            if (Message.Length != 0) hash ^= Message.GetHashCode();
            hash ^= LangMessages.GetHashCode();
            hash ^= loopActionOptions_.GetHashCode();
            if (UserPollInstanceState.Length != 0) hash ^= UserPollInstanceState.GetHashCode();
            hash ^= ResendMessages.GetHashCode();
            hash ^= MultiMatchMessages.GetHashCode();
            hash ^= ExceedMaxMessages.GetHashCode();
            hash ^= ExceedMinMessages.GetHashCode();
            hash ^= nextActions_.GetHashCode();
            hash ^= carrierTopups_.GetHashCode();
            // A nested message is hashed only when present, which matches how object.Equals treats
            // null in Equals.
            if (successAction_ != null) hash ^= SuccessAction.GetHashCode();
            if (failAction_ != null) hash ^= FailAction.GetHashCode();
            // Hashing uses the same bitwise double comparer that Equals uses, so values that
            // Equals considers equal also hash alike.
            if (TopupAmount != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(TopupAmount);
            if (Currency.Length != 0) hash ^= Currency.GetHashCode();
            if (Culture.Length != 0) hash ^= Culture.GetHashCode();
            if (Url.Length != 0) hash ^= Url.GetHashCode();
            if (IsEndPollMessage != false) hash ^= IsEndPollMessage.GetHashCode();
            hash ^= OneReachTriggerFields.GetHashCode();
            if (OneReachApiUrl.Length != 0) hash ^= OneReachApiUrl.GetHashCode();
            if (AccountId.Length != 0) hash ^= AccountId.GetHashCode();
            if (ApiKey.Length != 0) hash ^= ApiKey.GetHashCode();
            if (Optin != false) hash ^= Optin.GetHashCode();
            hash ^= initiateUserPollIds_.GetHashCode();
            hash ^= initiateUserPollIntervalMins_.GetHashCode();
            if (QuestionName.Length != 0) hash ^= QuestionName.GetHashCode();
            if (MaxLoops != 0L) hash ^= MaxLoops.GetHashCode();
            if (Randomize != false) hash ^= Randomize.GetHashCode();
            if (Id != 0UL) hash ^= Id.GetHashCode();
            // Unknown fields add to the hash only when some were collected during parsing.
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        /// <summary>
        /// Returns JSON text built from the descriptor, which is used by the debugger display and
        /// is handy for logs. It prints string fields exactly as stored.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// WriteRawMessage hands the stream's buffer to InternalWriteTo below through a
        /// WriteContext, so both write paths produce the same bytes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
            output.WriteRawMessage(this);
        }

        /// <summary>
        /// Writes known fields in ascending field number and skips each one that holds its default.
        /// WriteRawTag takes the tag already split into its varint bytes, which avoids encoding the
        /// tag at runtime.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            if (EnableVersioning != false) {
                // 8 is the one-byte tag for field 1 with wire type varint, and WriteBool follows
                // it with a single byte.
                output.WriteRawTag(8);
                output.WriteBool(EnableVersioning);
            }
            if (CardsPerSet != 0L) {
                output.WriteRawTag(16);
                output.WriteInt64(CardsPerSet);
            }
            if (SetsPerUser != 0L) {
                output.WriteRawTag(24);
                output.WriteInt64(SetsPerUser);
            }
            if (SetsPerVersion != 0L) {
                output.WriteRawTag(32);
                output.WriteInt64(SetsPerVersion);
            }
            if (VersionsPerUser != 0L) {
                output.WriteRawTag(40);
                output.WriteInt64(VersionsPerUser);
            }
            // An empty list writes nothing. Otherwise the codec writes one tag, length and body
            // for each element, in list order.
            attributes_.WriteTo(ref output, _repeated_attributes_codec);
            exemptions_.WriteTo(ref output, _repeated_exemptions_codec);
            defaultAnswerLoops_.WriteTo(ref output, _repeated_defaultAnswerLoops_codec);
            if (IntervalMin != 0L) {
                output.WriteRawTag(72);
                output.WriteInt64(IntervalMin);
            }
            if (MaxCompletes != 0L) {
                output.WriteRawTag(80);
                output.WriteInt64(MaxCompletes);
            }
            if (UserDemographicField.Length != 0) {
                output.WriteRawTag(90);
                output.WriteString(UserDemographicField);
            }
            if (UseMatchedValue != false) {
                output.WriteRawTag(96);
                output.WriteBool(UseMatchedValue);
            }
            if (IsUnlimited != false) {
                output.WriteRawTag(104);
                output.WriteBool(IsUnlimited);
            }
            if (NextActionType.Length != 0) {
                output.WriteRawTag(114);
                output.WriteString(NextActionType);
            }
            if (TempId.Length != 0) {
                output.WriteRawTag(122);
                output.WriteString(TempId);
            }
            if (PollQuestionInstanceId != 0UL) {
                // The bytes 128, 1 are the varint form of tag 128, because (128 & 0x7F) | 0x80 =
                // 128 and 128 >> 7 = 1.
                output.WriteRawTag(128, 1);
                output.WriteUInt64(PollQuestionInstanceId);
            }
            if (Message.Length != 0) {
                output.WriteRawTag(138, 1);
                output.WriteString(Message);
            }
            // Writes one entry record per key under tag 146. An empty map adds no bytes.
            langMessages_.WriteTo(ref output, _map_langMessages_codec);
            loopActionOptions_.WriteTo(ref output, _repeated_loopActionOptions_codec);
            if (UserPollInstanceState.Length != 0) {
                output.WriteRawTag(162, 1);
                output.WriteString(UserPollInstanceState);
            }
            resendMessages_.WriteTo(ref output, _map_resendMessages_codec);
            multiMatchMessages_.WriteTo(ref output, _map_multiMatchMessages_codec);
            exceedMaxMessages_.WriteTo(ref output, _map_exceedMaxMessages_codec);
            exceedMinMessages_.WriteTo(ref output, _map_exceedMinMessages_codec);
            nextActions_.WriteTo(ref output, _repeated_nextActions_codec);
            carrierTopups_.WriteTo(ref output, _repeated_carrierTopups_codec);
            // A nested message is written as its tag, then a length from its own CalculateSize,
            // then its body. Only null is skipped, so an empty instance still appears on the wire.
            if (successAction_ != null) {
                output.WriteRawTag(218, 1);
                output.WriteMessage(SuccessAction);
            }
            if (failAction_ != null) {
                output.WriteRawTag(226, 1);
                output.WriteMessage(FailAction);
            }
            if (TopupAmount != 0D) {
                // The bytes 233, 1 are followed by the double as 8 little-endian bytes.
                output.WriteRawTag(233, 1);
                output.WriteDouble(TopupAmount);
            }
            if (Currency.Length != 0) {
                output.WriteRawTag(242, 1);
                output.WriteString(Currency);
            }
            if (Culture.Length != 0) {
                output.WriteRawTag(250, 1);
                output.WriteString(Culture);
            }
            if (Url.Length != 0) {
                // The bytes 130, 2 are tag 258 in varint form, and they are followed by a length
                // prefix and the UTF-8 text.
                output.WriteRawTag(130, 2);
                output.WriteString(Url);
            }
            if (IsEndPollMessage != false) {
                output.WriteRawTag(136, 2);
                output.WriteBool(IsEndPollMessage);
            }
            oneReachTriggerFields_.WriteTo(ref output, _map_oneReachTriggerFields_codec);
            if (OneReachApiUrl.Length != 0) {
                output.WriteRawTag(154, 2);
                output.WriteString(OneReachApiUrl);
            }
            if (AccountId.Length != 0) {
                output.WriteRawTag(162, 2);
                output.WriteString(AccountId);
            }
            if (ApiKey.Length != 0) {
                output.WriteRawTag(170, 2);
                output.WriteString(ApiKey);
            }
            if (Optin != false) {
                output.WriteRawTag(176, 2);
                output.WriteBool(Optin);
            }
            // The packed list is written as one tag, one length prefix covering all the varints,
            // and then the values.
            initiateUserPollIds_.WriteTo(ref output, _repeated_initiateUserPollIds_codec);
            initiateUserPollIntervalMins_.WriteTo(ref output, _repeated_initiateUserPollIntervalMins_codec);
            if (QuestionName.Length != 0) {
                output.WriteRawTag(202, 2);
                output.WriteString(QuestionName);
            }
            if (MaxLoops != 0L) {
                output.WriteRawTag(208, 2);
                output.WriteInt64(MaxLoops);
            }
            if (Randomize != false) {
                output.WriteRawTag(216, 2);
                output.WriteBool(Randomize);
            }
            if (Id != 0UL) {
                output.WriteRawTag(224, 2);
                output.WriteUInt64(Id);
            }
            // Unknown fields are written after every known field. Re-serializing a parsed message
            // can therefore change their position compared with the input bytes, but not their
            // content.
            if (_unknownFields != null) {
              _unknownFields.WriteTo(ref output);
            }
        }

        /// <summary>
        /// This method must add up to exactly the bytes InternalWriteTo emits, using the same
        /// default checks. The length prefix written for this message when it is nested inside
        /// another comes from this count, so any mismatch corrupts the outer message.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
            int size = 0;
            if (EnableVersioning != false) {
                // A bool costs one tag byte plus one value byte.
                size += 1 + 1;
            }
            if (CardsPerSet != 0L) {
                // The cost is one tag byte plus the varint length of the value. For example, 300
                // gives 1 + 2 = 3, and -1 gives 1 + 10 = 11.
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(CardsPerSet);
            }
            if (SetsPerUser != 0L) {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(SetsPerUser);
            }
            if (SetsPerVersion != 0L) {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(SetsPerVersion);
            }
            if (VersionsPerUser != 0L) {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(VersionsPerUser);
            }
            // The repeated codec's size already includes each element's tag and length prefix, and
            // it is 0 when the list is empty.
            size += attributes_.CalculateSize(_repeated_attributes_codec);
            size += exemptions_.CalculateSize(_repeated_exemptions_codec);
            size += defaultAnswerLoops_.CalculateSize(_repeated_defaultAnswerLoops_codec);
            if (IntervalMin != 0L) {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(IntervalMin);
            }
            if (MaxCompletes != 0L) {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(MaxCompletes);
            }
            if (UserDemographicField.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(UserDemographicField);
            }
            if (UseMatchedValue != false) {
                size += 1 + 1;
            }
            if (IsUnlimited != false) {
                size += 1 + 1;
            }
            if (NextActionType.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(NextActionType);
            }
            if (TempId.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(TempId);
            }
            if (PollQuestionInstanceId != 0UL) {
                // Fields from 16 on carry two-byte tags. For example, PollQuestionInstanceId = 5
                // costs 2 + 1 = 3 bytes.
                size += 2 + pb::CodedOutputStream.ComputeUInt64Size(PollQuestionInstanceId);
            }
            if (Message.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(Message);
            }
            size += langMessages_.CalculateSize(_map_langMessages_codec);
            size += loopActionOptions_.CalculateSize(_repeated_loopActionOptions_codec);
            if (UserPollInstanceState.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(UserPollInstanceState);
            }
            size += resendMessages_.CalculateSize(_map_resendMessages_codec);
            size += multiMatchMessages_.CalculateSize(_map_multiMatchMessages_codec);
            size += exceedMaxMessages_.CalculateSize(_map_exceedMaxMessages_codec);
            size += exceedMinMessages_.CalculateSize(_map_exceedMinMessages_codec);
            size += nextActions_.CalculateSize(_repeated_nextActions_codec);
            size += carrierTopups_.CalculateSize(_repeated_carrierTopups_codec);
            if (successAction_ != null) {
                // ComputeMessageSize counts the nested length prefix together with the nested
                // body, and the extra 2 covers tag 218.
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(SuccessAction);
            }
            if (failAction_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(FailAction);
            }
            if (TopupAmount != 0D) {
                // The cost is 2 tag bytes plus 8 fixed bytes, whatever the double's value.
                size += 2 + 8;
            }
            if (Currency.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(Currency);
            }
            if (Culture.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(Culture);
            }
            if (Url.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(Url);
            }
            if (IsEndPollMessage != false) {
                size += 2 + 1;
            }
            size += oneReachTriggerFields_.CalculateSize(_map_oneReachTriggerFields_codec);
            if (OneReachApiUrl.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(OneReachApiUrl);
            }
            if (AccountId.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(AccountId);
            }
            if (ApiKey.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(ApiKey);
            }
            if (Optin != false) {
                size += 2 + 1;
            }
            // The packed size includes the shared tag and length prefix once. For [1, 300] that is
            // 2 + 1 + 3 = 6, and for an empty list it is 0.
            size += initiateUserPollIds_.CalculateSize(_repeated_initiateUserPollIds_codec);
            size += initiateUserPollIntervalMins_.CalculateSize(_repeated_initiateUserPollIntervalMins_codec);
            if (QuestionName.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(QuestionName);
            }
            if (MaxLoops != 0L) {
                size += 2 + pb::CodedOutputStream.ComputeInt64Size(MaxLoops);
            }
            if (Randomize != false) {
                size += 2 + 1;
            }
            if (Id != 0UL) {
                size += 2 + pb::CodedOutputStream.ComputeUInt64Size(Id);
            }
            // Unknown fields add their stored size, so a parsed message that is sent on unchanged
            // keeps its full byte length.
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        /// <summary>
        /// Merging a null message leaves this one unchanged instead of throwing.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(Conjointactions other) {
            if (other == null) {
                return;
            }
            // A scalar or string is copied only when other holds a non-default value, so merging
            // can never reset a field. For example, if this.CardsPerSet is 5 and other.CardsPerSet
            // is 0, the value stays 5.
            if (other.EnableVersioning != false) {
                EnableVersioning = other.EnableVersioning;
            }
            if (other.CardsPerSet != 0L) {
                CardsPerSet = other.CardsPerSet;
            }
            if (other.SetsPerUser != 0L) {
                SetsPerUser = other.SetsPerUser;
            }
            if (other.SetsPerVersion != 0L) {
                SetsPerVersion = other.SetsPerVersion;
            }
            if (other.VersionsPerUser != 0L) {
                VersionsPerUser = other.VersionsPerUser;
            }
            // Repeated fields are appended rather than replaced, so merging the same message twice
            // doubles its elements.
            attributes_.Add(other.attributes_);
            exemptions_.Add(other.exemptions_);
            defaultAnswerLoops_.Add(other.defaultAnswerLoops_);
            if (other.IntervalMin != 0L) {
                IntervalMin = other.IntervalMin;
            }
            if (other.MaxCompletes != 0L) {
                MaxCompletes = other.MaxCompletes;
            }
            if (other.UserDemographicField.Length != 0) {
                UserDemographicField = other.UserDemographicField;
            }
            if (other.UseMatchedValue != false) {
                UseMatchedValue = other.UseMatchedValue;
            }
            if (other.IsUnlimited != false) {
                IsUnlimited = other.IsUnlimited;
            }
            if (other.NextActionType.Length != 0) {
                NextActionType = other.NextActionType;
            }
            if (other.TempId.Length != 0) {
                TempId = other.TempId;
            }
            if (other.PollQuestionInstanceId != 0UL) {
                PollQuestionInstanceId = other.PollQuestionInstanceId;
            }
            if (other.Message.Length != 0) {
                Message = other.Message;
            }
            // Keys from other are added, and keys that already exist take other's value.
            langMessages_.MergeFrom(other.langMessages_);
            loopActionOptions_.Add(other.loopActionOptions_);
            if (other.UserPollInstanceState.Length != 0) {
                UserPollInstanceState = other.UserPollInstanceState;
            }
            resendMessages_.MergeFrom(other.resendMessages_);
            multiMatchMessages_.MergeFrom(other.multiMatchMessages_);
            exceedMaxMessages_.MergeFrom(other.exceedMaxMessages_);
            exceedMinMessages_.MergeFrom(other.exceedMinMessages_);
            nextActions_.Add(other.nextActions_);
            carrierTopups_.Add(other.carrierTopups_);
            // When this side has no nested message, a new empty one is created and other's content
            // is merged into it. This instance therefore never holds a reference to other's
            // Nextaction, and when both sides have one, its fields are combined rather than
            // replaced.
            if (other.successAction_ != null) {
                if (successAction_ == null) {
                    SuccessAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
                }
                SuccessAction.MergeFrom(other.SuccessAction);
            }
            if (other.failAction_ != null) {
                if (failAction_ == null) {
                    FailAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
                }
                FailAction.MergeFrom(other.FailAction);
            }
            if (other.TopupAmount != 0D) {
                TopupAmount = other.TopupAmount;
            }
            if (other.Currency.Length != 0) {
                Currency = other.Currency;
            }
            if (other.Culture.Length != 0) {
                Culture = other.Culture;
            }
            if (other.Url.Length != 0) {
                Url = other.Url;
            }
            if (other.IsEndPollMessage != false) {
                IsEndPollMessage = other.IsEndPollMessage;
            }
            oneReachTriggerFields_.MergeFrom(other.oneReachTriggerFields_);
            if (other.OneReachApiUrl.Length != 0) {
                OneReachApiUrl = other.OneReachApiUrl;
            }
            if (other.AccountId.Length != 0) {
                AccountId = other.AccountId;
            }
            if (other.ApiKey.Length != 0) {
                ApiKey = other.ApiKey;
            }
            if (other.Optin != false) {
                Optin = other.Optin;
            }
            initiateUserPollIds_.Add(other.initiateUserPollIds_);
            initiateUserPollIntervalMins_.Add(other.initiateUserPollIntervalMins_);
            if (other.QuestionName.Length != 0) {
                QuestionName = other.QuestionName;
            }
            if (other.MaxLoops != 0L) {
                MaxLoops = other.MaxLoops;
            }
            if (other.Randomize != false) {
                Randomize = other.Randomize;
            }
            if (other.Id != 0UL) {
                Id = other.Id;
            }
            // Unknown fields from both messages are combined, so extra data from either one
            // survives re-serialization.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Merges the parsed bytes into the current contents rather than replacing them. To get
        /// only the parsed values, call it on a new instance or use Parser instead.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
            input.ReadRawMessage(this);
        }

        /// <summary>
        /// Reads tags one at a time until the end of the input and routes each to its field, with
        /// unrecognised tags going to _unknownFields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            // ReadTag returns 0 at the end of the input or at the end of the current
            // length-limited nested message, and that 0 ends the loop.
            while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                default:
                // Unrecognised tags are stored together with their data rather than dropped, so a
                // message from a newer schema keeps its extra fields when it is written again.
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
                // The case labels are full tag values (field << 3 | wire type). If a known field
                // arrives with a different wire type, it falls to the default case and ends up
                // among the unknown fields.
                case 8: {
                  EnableVersioning = input.ReadBool();
                  break;
                }
                case 16: {
                  // If the same scalar tag appears more than once, each read overwrites the last,
                  // so the final occurrence wins.
                  CardsPerSet = input.ReadInt64();
                  break;
                }
                case 24: {
                  SetsPerUser = input.ReadInt64();
                  break;
                }
                case 32: {
                  SetsPerVersion = input.ReadInt64();
                  break;
                }
                case 40: {
                  VersionsPerUser = input.ReadInt64();
                  break;
                }
                // Each occurrence of tag 50 appends one parsed Attributes element. The order on
                // the wire becomes the list order.
                case 50: {
                  attributes_.AddEntriesFrom(ref input, _repeated_attributes_codec);
                  break;
                }
                case 58: {
                  exemptions_.AddEntriesFrom(ref input, _repeated_exemptions_codec);
                  break;
                }
                case 66: {
                  defaultAnswerLoops_.AddEntriesFrom(ref input, _repeated_defaultAnswerLoops_codec);
                  break;
                }
                case 72: {
                  IntervalMin = input.ReadInt64();
                  break;
                }
                case 80: {
                  MaxCompletes = input.ReadInt64();
                  break;
                }
                case 90: {
                  UserDemographicField = input.ReadString();
                  break;
                }
                case 96: {
                  UseMatchedValue = input.ReadBool();
                  break;
                }
                case 104: {
                  IsUnlimited = input.ReadBool();
                  break;
                }
                case 114: {
                  NextActionType = input.ReadString();
                  break;
                }
                case 122: {
                  TempId = input.ReadString();
                  break;
                }
                // Here 128 is the decoded tag value, which appears in the byte stream as 128, 1.
                case 128: {
                  PollQuestionInstanceId = input.ReadUInt64();
                  break;
                }
                case 138: {
                  Message = input.ReadString();
                  break;
                }
                // Each occurrence adds one map entry, and a later entry with a key already seen
                // replaces the earlier value.
                case 146: {
                  langMessages_.AddEntriesFrom(ref input, _map_langMessages_codec);
                  break;
                }
                case 154: {
                  loopActionOptions_.AddEntriesFrom(ref input, _repeated_loopActionOptions_codec);
                  break;
                }
                case 162: {
                  UserPollInstanceState = input.ReadString();
                  break;
                }
                case 170: {
                  resendMessages_.AddEntriesFrom(ref input, _map_resendMessages_codec);
                  break;
                }
                case 178: {
                  multiMatchMessages_.AddEntriesFrom(ref input, _map_multiMatchMessages_codec);
                  break;
                }
                case 186: {
                  exceedMaxMessages_.AddEntriesFrom(ref input, _map_exceedMaxMessages_codec);
                  break;
                }
                case 194: {
                  exceedMinMessages_.AddEntriesFrom(ref input, _map_exceedMinMessages_codec);
                  break;
                }
                case 202: {
                  nextActions_.AddEntriesFrom(ref input, _repeated_nextActions_codec);
                  break;
                }
                case 210: {
                  carrierTopups_.AddEntriesFrom(ref input, _repeated_carrierTopups_codec);
                  break;
                }
                // If tag 218 appears more than once, the later occurrences merge into the same
                // instance rather than replacing it, so fields set earlier survive unless they are
                // overwritten.
                case 218: {
                  if (successAction_ == null) {
                    SuccessAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
                  }
                  input.ReadMessage(SuccessAction);
                  break;
                }
                case 226: {
                  if (failAction_ == null) {
                    FailAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
                  }
                  input.ReadMessage(FailAction);
                  break;
                }
                // Tag 233 carries 8 fixed bytes, which ReadDouble reads as a little-endian double.
                case 233: {
                  TopupAmount = input.ReadDouble();
                  break;
                }
                case 242: {
                  Currency = input.ReadString();
                  break;
                }
                case 250: {
                  Culture = input.ReadString();
                  break;
                }
                // 258 is the decoded form of the bytes 130, 2 that the write path emits.
                case 258: {
                  Url = input.ReadString();
                  break;
                }
                case 264: {
                  IsEndPollMessage = input.ReadBool();
                  break;
                }
                case 274: {
                  oneReachTriggerFields_.AddEntriesFrom(ref input, _map_oneReachTriggerFields_codec);
                  break;
                }
                case 282: {
                  OneReachApiUrl = input.ReadString();
                  break;
                }
                case 290: {
                  AccountId = input.ReadString();
                  break;
                }
                case 298: {
                  ApiKey = input.ReadString();
                  break;
                }
                case 304: {
                  Optin = input.ReadBool();
                  break;
                }
                // Tag 314 is the packed form and 312 is one value per tag. AddEntriesFrom tells
                // them apart by the current tag, so both append to the same list.
                case 314:
                case 312: {
                  initiateUserPollIds_.AddEntriesFrom(ref input, _repeated_initiateUserPollIds_codec);
                  break;
                }
                // Tags 322 and 320 are the packed and per-value forms of field 40, and either one
                // appends to InitiateUserPollIntervalMins.
                case 322:
                case 320: {
                  initiateUserPollIntervalMins_.AddEntriesFrom(ref input, _repeated_initiateUserPollIntervalMins_codec);
                  break;
                }
                case 330: {
                  QuestionName = input.ReadString();
                  break;
                }
                case 336: {
                  MaxLoops = input.ReadInt64();
                  break;
                }
                case 344: {
                  Randomize = input.ReadBool();
                  break;
                }
                // 352 is the decoded tag for field 44 and the highest case here. Anything above it
                // goes to the unknown fields.
                case 352: {
                  Id = input.ReadUInt64();
                  break;
                }
              }
            }
        }

    }
}

#endregion Designer generated code
