#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class Carriertopups : pb::IMessage<Carriertopups>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<Carriertopups> _parser = new pb::MessageParser<Carriertopups>(() => new Carriertopups());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Carriertopups> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Carriertopups() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Carriertopups(Carriertopups other) : this() {
      amount_ = other.amount_;
      currency_ = other.currency_;
      topUpText_ = other.topUpText_;
      carrierId_ = other.carrierId_;
      carrierBillingProviderId_ = other.carrierBillingProviderId_;
      pollId_ = other.pollId_;
      id_ = other.id_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Carriertopups Clone() {
      return new Carriertopups(this);
    }

    /// <summary>Field number for the "Amount" field.</summary>
    public const int AmountFieldNumber = 1;
    private double amount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public double Amount {
      get { return amount_; }
      set {
        amount_ = value;
      }
    }

    /// <summary>Field number for the "Currency" field.</summary>
    public const int CurrencyFieldNumber = 2;
    private string currency_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Currency {
      get { return currency_; }
      set {
        currency_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TopUpText" field.</summary>
    public const int TopUpTextFieldNumber = 3;
    private string topUpText_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string TopUpText {
      get { return topUpText_; }
      set {
        topUpText_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CarrierId" field.</summary>
    public const int CarrierIdFieldNumber = 4;
    private ulong carrierId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong CarrierId {
      get { return carrierId_; }
      set {
        carrierId_ = value;
      }
    }

    /// <summary>Field number for the "CarrierBillingProviderId" field.</summary>
    public const int CarrierBillingProviderIdFieldNumber = 5;
    private ulong carrierBillingProviderId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong CarrierBillingProviderId {
      get { return carrierBillingProviderId_; }
      set {
        carrierBillingProviderId_ = value;
      }
    }

    /// <summary>Field number for the "PollId" field.</summary>
    public const int PollIdFieldNumber = 6;
    private ulong pollId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong PollId {
      get { return pollId_; }
      set {
        pollId_ = value;
      }
    }

    /// <summary>Field number for the "Id" field.</summary>
    public const int IdFieldNumber = 7;
    private ulong id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as Carriertopups);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Carriertopups other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Amount, other.Amount)) return false;
      if (Currency != other.Currency) return false;
      if (TopUpText != other.TopUpText) return false;
      if (CarrierId != other.CarrierId) return false;
      if (CarrierBillingProviderId != other.CarrierBillingProviderId) return false;
      if (PollId != other.PollId) return false;
      if (Id != other.Id) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (Amount != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Amount);
      if (Currency.Length != 0) hash ^= Currency.GetHashCode();
      if (TopUpText.Length != 0) hash ^= TopUpText.GetHashCode();
      if (CarrierId != 0UL) hash ^= CarrierId.GetHashCode();
      if (CarrierBillingProviderId != 0UL) hash ^= CarrierBillingProviderId.GetHashCode();
      if (PollId != 0UL) hash ^= PollId.GetHashCode();
      if (Id != 0UL) hash ^= Id.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
    #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      output.WriteRawMessage(this);
    #else
      if (Amount != 0D) {
        output.WriteRawTag(9);
        output.WriteDouble(Amount);
      }
      if (Currency.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Currency);
      }
      if (TopUpText.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(TopUpText);
      }
      if (CarrierId != 0UL) {
        output.WriteRawTag(32);
        output.WriteUInt64(CarrierId);
      }
      if (CarrierBillingProviderId != 0UL) {
        output.WriteRawTag(40);
        output.WriteUInt64(CarrierBillingProviderId);
      }
      if (PollId != 0UL) {
        output.WriteRawTag(48);
        output.WriteUInt64(PollId);
      }
      if (Id != 0UL) {
        output.WriteRawTag(56);
        output.WriteUInt64(Id);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    #endif
    }

    #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (Amount != 0D) {
        output.WriteRawTag(9);
        output.WriteDouble(Amount);
      }
      if (Currency.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Currency);
      }
      if (TopUpText.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(TopUpText);
      }
      if (CarrierId != 0UL) {
        output.WriteRawTag(32);
        output.WriteUInt64(CarrierId);
      }
      if (CarrierBillingProviderId != 0UL) {
        output.WriteRawTag(40);
        output.WriteUInt64(CarrierBillingProviderId);
      }
      if (PollId != 0UL) {
        output.WriteRawTag(48);
        output.WriteUInt64(PollId);
      }
      if (Id != 0UL) {
        output.WriteRawTag(56);
        output.WriteUInt64(Id);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }
    #endif

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Amount != 0D) {
        size += 1 + 8;
      }
      if (Currency.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Currency);
      }
      if (TopUpText.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TopUpText);
      }
      if (CarrierId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(CarrierId);
      }
      if (CarrierBillingProviderId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(CarrierBillingProviderId);
      }
      if (PollId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(PollId);
      }
      if (Id != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Id);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Carriertopups other) {
      if (other == null) {
        return;
      }
      if (other.Amount != 0D) {
        Amount = other.Amount;
      }
      if (other.Currency.Length != 0) {
        Currency = other.Currency;
      }
      if (other.TopUpText.Length != 0) {
        TopUpText = other.TopUpText;
      }
      if (other.CarrierId != 0UL) {
        CarrierId = other.CarrierId;
      }
      if (other.CarrierBillingProviderId != 0UL) {
        CarrierBillingProviderId = other.CarrierBillingProviderId;
      }
      if (other.PollId != 0UL) {
        PollId = other.PollId;
      }
      if (other.Id != 0UL) {
        Id = other.Id;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
    #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      input.ReadRawMessage(this);
    #else
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 9: {
            Amount = input.ReadDouble();
            break;
          }
          case 18: {
            Currency = input.ReadString();
            break;
          }
          case 26: {
            TopUpText = input.ReadString();
            break;
          }
          case 32: {
            CarrierId = input.ReadUInt64();
            break;
          }
          case 40: {
            CarrierBillingProviderId = input.ReadUInt64();
            break;
          }
          case 48: {
            PollId = input.ReadUInt64();
            break;
          }
          case 56: {
            Id = input.ReadUInt64();
            break;
          }
        }
      }
    #endif
    }

    #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 9: {
            Amount = input.ReadDouble();
            break;
          }
          case 18: {
            Currency = input.ReadString();
            break;
          }
          case 26: {
            TopUpText = input.ReadString();
            break;
          }
          case 32: {
            CarrierId = input.ReadUInt64();
            break;
          }
          case 40: {
            CarrierBillingProviderId = input.ReadUInt64();
            break;
          }
          case 48: {
            PollId = input.ReadUInt64();
            break;
          }
          case 56: {
            Id = input.ReadUInt64();
            break;
          }
        }
      }
    }
    #endif

  }

  #endregion

}

#endregion Designer generated code
