#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Jalterex.Brirenex.ProtoMessages {

  #region Messages
  /// <summary>
  /// The debugger shows the message as its ToString text, which is the JSON diagnostic form, and nq
  /// drops the surrounding quotes.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class RootResponse : pb::IMessage<RootResponse>
    , pb::IBufferMessage
  {
    /// <summary>
    /// One parser is shared by all callers, but its factory lambda creates a fresh RootResponse for
    /// every parse, so parsed messages never share state through this field.
    /// </summary>
    private static readonly pb::MessageParser<RootResponse> _parser = new pb::MessageParser<RootResponse>(() => new RootResponse());
    /// <summary>
    /// Holds wire fields whose tag matched no case in InternalMergeFrom. It stays null until the
    /// first such field is read or a merge brings some in, and each use below checks for null
    /// first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Entry point for parsing, e.g. RootResponse.Parser.ParseFrom(bytes), which fills a new
    /// message through InternalMergeFrom.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<RootResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 selects the second message type listed by the DeviceSoftwareReflection file
      // descriptor. Reflection and the JSON formatter behind ToString read field names and numbers
      // from this descriptor, so it must describe this message.
      get { return global::Jalterex.Brirenex.ProtoMessages.DeviceSoftwareReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member that forwards to the static Descriptor, so code holding only an
      // IMessage reaches the same descriptor.
      get { return Descriptor; }
    }

    /// <summary>
    /// A new message has RequestId 0, ResponseCase None and no unknown fields, which is also what
    /// an empty byte input parses to.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public RootResponse() {
    }

    /// <summary>
    /// Copy constructor used by Clone. The request id is a value and is copied directly. Only the
    /// one payload named by other's ResponseCase is copied, and the copy is that payload's own
    /// Clone() result, so the new message does not hold the same payload reference as other.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public RootResponse(RootResponse other) : this() {
      requestId_ = other.requestId_;
      // If other.ResponseCase is None, no branch runs and the copy keeps no payload. Each branch
      // assigns through the typed setter, which also sets responseCase_ to the matching case.
      switch (other.ResponseCase) {
        case ResponseOneofCase.Ack:
          Ack = other.Ack.Clone();
          break;
        case ResponseOneofCase.Nack:
          Nack = other.Nack.Clone();
          break;
        case ResponseOneofCase.UnknownRequest:
          UnknownRequest = other.UnknownRequest.Clone();
          break;
        case ResponseOneofCase.GetParam:
          GetParam = other.GetParam.Clone();
          break;
        case ResponseOneofCase.SetParam:
          SetParam = other.SetParam.Clone();
          break;
        case ResponseOneofCase.CfgsecActiveKey:
          CfgsecActiveKey = other.CfgsecActiveKey.Clone();
          break;
        case ResponseOneofCase.CfgsecDmk:
          CfgsecDmk = other.CfgsecDmk.Clone();
          break;
        case ResponseOneofCase.CfgsecKeysStatus:
          CfgsecKeysStatus = other.CfgsecKeysStatus.Clone();
          break;
        case ResponseOneofCase.GetSecurityFeatures:
          GetSecurityFeatures = other.GetSecurityFeatures.Clone();
          break;
        case ResponseOneofCase.LogFilters:
          LogFilters = other.LogFilters.Clone();
          break;
        case ResponseOneofCase.SetLogFilters:
          SetLogFilters = other.SetLogFilters.Clone();
          break;
        case ResponseOneofCase.DfuIdentity:
          DfuIdentity = other.DfuIdentity.Clone();
          break;
        case ResponseOneofCase.StReadParams:
          StReadParams = other.StReadParams.Clone();
          break;
        case ResponseOneofCase.FileDownload:
          FileDownload = other.FileDownload.Clone();
          break;
        case ResponseOneofCase.FileUpload:
          FileUpload = other.FileUpload.Clone();
          break;
        case ResponseOneofCase.FileList:
          FileList = other.FileList.Clone();
          break;
        case ResponseOneofCase.FileDelete:
          FileDelete = other.FileDelete.Clone();
          break;
        case ResponseOneofCase.ProcessMergedCert:
          ProcessMergedCert = other.ProcessMergedCert.Clone();
          break;
        case ResponseOneofCase.GetCertificates:
          GetCertificates = other.GetCertificates.Clone();
          break;
        case ResponseOneofCase.EnableEventsSending:
          EnableEventsSending = other.EnableEventsSending.Clone();
          break;
        case ResponseOneofCase.CancelPeriodicEvent:
          CancelPeriodicEvent = other.CancelPeriodicEvent.Clone();
          break;
        case ResponseOneofCase.SdpGetConfig:
          SdpGetConfig = other.SdpGetConfig.Clone();
          break;
        case ResponseOneofCase.DebugModeGetSecret:
          DebugModeGetSecret = other.DebugModeGetSecret.Clone();
          break;
        case ResponseOneofCase.DebugModeEnable:
          DebugModeEnable = other.DebugModeEnable.Clone();
          break;
        case ResponseOneofCase.DebugModeDisable:
          DebugModeDisable = other.DebugModeDisable.Clone();
          break;
      }

      // Unknown fields are copied last, after the payload. This keeps fields the schema here does
      // not know when the clone is serialized again.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public RootResponse Clone() {
      // Clone goes through the copy constructor, so it follows the same rules for the payload and
      // the unknown fields.
      return new RootResponse(this);
    }

    /// <summary>Field number for the "requestId" field.</summary>
    public const int RequestIdFieldNumber = 1;
    /// <summary>
    /// Backing store for proto field 1. Zero is the default and counts as unset: InternalWriteTo
    /// skips it, CalculateSize adds nothing for it, and MergeFrom never copies a zero over a
    /// nonzero id.
    /// </summary>
    private uint requestId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public uint RequestId {
      get { return requestId_; }
      set {
        requestId_ = value;
      }
    }

    /// <summary>Field number for the "ack" field.</summary>
    public const int AckFieldNumber = 2;
    /// <summary>
    /// Like every payload property below, the getter returns response_ cast to this type only while
    /// responseCase_ is Ack, and returns null otherwise. Reading a payload that is not the current
    /// case therefore gives null rather than throwing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.ACKResponse Ack {
      get { return responseCase_ == ResponseOneofCase.Ack ? (global::Jalterex.Brirenex.ProtoMessages.ACKResponse) response_ : null; }
      set {
        // A non-null value replaces whatever payload was set before. The object is stored by
        // reference, so later changes made to it through another reference show in this message
        // too.
        response_ = value;
        // Assigning null clears the whole oneof to None, whichever case was set. For example, Ack
        // = null while Nack is current also drops the Nack payload.
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.Ack;
      }
    }

    /// <summary>Field number for the "nack" field.</summary>
    public const int NackFieldNumber = 3;
    /// <summary>
    /// Same pattern as Ack: the value is non-null only while ResponseCase is Nack, and assigning a
    /// non-null value evicts any other payload.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.NACKResponse Nack {
      get { return responseCase_ == ResponseOneofCase.Nack ? (global::Jalterex.Brirenex.ProtoMessages.NACKResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.Nack;
      }
    }

    /// <summary>Field number for the "unknownRequest" field.</summary>
    public const int UnknownRequestFieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.UnknownRequestResponse UnknownRequest {
      get { return responseCase_ == ResponseOneofCase.UnknownRequest ? (global::Jalterex.Brirenex.ProtoMessages.UnknownRequestResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.UnknownRequest;
      }
    }

    /// <summary>Field number for the "getParam" field.</summary>
    public const int GetParamFieldNumber = 5;
    /// <summary>
    /// GetParam and SetParam are separate cases, so a response can carry one of them but never
    /// both.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.GetParametersResponse GetParam {
      get { return responseCase_ == ResponseOneofCase.GetParam ? (global::Jalterex.Brirenex.ProtoMessages.GetParametersResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.GetParam;
      }
    }

    /// <summary>Field number for the "setParam" field.</summary>
    public const int SetParamFieldNumber = 6;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.SetParametersResponse SetParam {
      get { return responseCase_ == ResponseOneofCase.SetParam ? (global::Jalterex.Brirenex.ProtoMessages.SetParametersResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.SetParam;
      }
    }

    /// <summary>Field number for the "cfgsecActiveKey" field.</summary>
    public const int CfgsecActiveKeyFieldNumber = 8;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.CfgSecActiveKeyResponse CfgsecActiveKey {
      get { return responseCase_ == ResponseOneofCase.CfgsecActiveKey ? (global::Jalterex.Brirenex.ProtoMessages.CfgSecActiveKeyResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.CfgsecActiveKey;
      }
    }

    /// <summary>Field number for the "cfgsecDmk" field.</summary>
    public const int CfgsecDmkFieldNumber = 9;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.CfgSecDmkResponse CfgsecDmk {
      get { return responseCase_ == ResponseOneofCase.CfgsecDmk ? (global::Jalterex.Brirenex.ProtoMessages.CfgSecDmkResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.CfgsecDmk;
      }
    }

    /// <summary>Field number for the "cfgsecKeysStatus" field.</summary>
    public const int CfgsecKeysStatusFieldNumber = 10;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.CfgSecKeysStatusResponse CfgsecKeysStatus {
      get { return responseCase_ == ResponseOneofCase.CfgsecKeysStatus ? (global::Jalterex.Brirenex.ProtoMessages.CfgSecKeysStatusResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.CfgsecKeysStatus;
      }
    }

    /// <summary>Field number for the "getSecurityFeatures" field.</summary>
    public const int GetSecurityFeaturesFieldNumber = 30;
    /// <summary>
    /// This is the first payload whose field number, 30, is above 15. Its tag therefore needs two
    /// varint bytes on the wire, and so does every payload after it in this class.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.GetSecurityFeaturesResponse GetSecurityFeatures {
      get { return responseCase_ == ResponseOneofCase.GetSecurityFeatures ? (global::Jalterex.Brirenex.ProtoMessages.GetSecurityFeaturesResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.GetSecurityFeatures;
      }
    }

    /// <summary>Field number for the "logFilters" field.</summary>
    public const int LogFiltersFieldNumber = 33;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.PredefinedLogFiltersResponse LogFilters {
      get { return responseCase_ == ResponseOneofCase.LogFilters ? (global::Jalterex.Brirenex.ProtoMessages.PredefinedLogFiltersResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.LogFilters;
      }
    }

    /// <summary>Field number for the "setLogFilters" field.</summary>
    public const int SetLogFiltersFieldNumber = 35;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.SetPredefinedLogFiltersResponse SetLogFilters {
      get { return responseCase_ == ResponseOneofCase.SetLogFilters ? (global::Jalterex.Brirenex.ProtoMessages.SetPredefinedLogFiltersResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.SetLogFilters;
      }
    }

    /// <summary>Field number for the "dfuIdentity" field.</summary>
    public const int DfuIdentityFieldNumber = 40;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.DfuIdentityResponse DfuIdentity {
      get { return responseCase_ == ResponseOneofCase.DfuIdentity ? (global::Jalterex.Brirenex.ProtoMessages.DfuIdentityResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.DfuIdentity;
      }
    }

    /// <summary>Field number for the "stReadParams" field.</summary>
    public const int StReadParamsFieldNumber = 51;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.STReadParametersResponse StReadParams {
      get { return responseCase_ == ResponseOneofCase.StReadParams ? (global::Jalterex.Brirenex.ProtoMessages.STReadParametersResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.StReadParams;
      }
    }

    /// <summary>Field number for the "fileDownload" field.</summary>
    public const int FileDownloadFieldNumber = 101;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.FileDownloadResponse FileDownload {
      get { return responseCase_ == ResponseOneofCase.FileDownload ? (global::Jalterex.Brirenex.ProtoMessages.FileDownloadResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.FileDownload;
      }
    }

    /// <summary>Field number for the "fileUpload" field.</summary>
    public const int FileUploadFieldNumber = 102;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.FileUploadResponse FileUpload {
      get { return responseCase_ == ResponseOneofCase.FileUpload ? (global::Jalterex.Brirenex.ProtoMessages.FileUploadResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.FileUpload;
      }
    }

    /// <summary>Field number for the "fileList" field.</summary>
    public const int FileListFieldNumber = 103;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.FileListByTypeResponse FileList {
      get { return responseCase_ == ResponseOneofCase.FileList ? (global::Jalterex.Brirenex.ProtoMessages.FileListByTypeResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.FileList;
      }
    }

    /// <summary>Field number for the "fileDelete" field.</summary>
    public const int FileDeleteFieldNumber = 104;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.FileDeleteByTypeResponse FileDelete {
      get { return responseCase_ == ResponseOneofCase.FileDelete ? (global::Jalterex.Brirenex.ProtoMessages.FileDeleteByTypeResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.FileDelete;
      }
    }

    /// <summary>Field number for the "processMergedCert" field.</summary>
    public const int ProcessMergedCertFieldNumber = 110;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.ProcessMergedCertificateResponse ProcessMergedCert {
      get { return responseCase_ == ResponseOneofCase.ProcessMergedCert ? (global::Jalterex.Brirenex.ProtoMessages.ProcessMergedCertificateResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.ProcessMergedCert;
      }
    }

    /// <summary>Field number for the "getCertificates" field.</summary>
    public const int GetCertificatesFieldNumber = 111;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.GetCertificatesResponse GetCertificates {
      get { return responseCase_ == ResponseOneofCase.GetCertificates ? (global::Jalterex.Brirenex.ProtoMessages.GetCertificatesResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.GetCertificates;
      }
    }

    /// <summary>Field number for the "enableEventsSending" field.</summary>
    public const int EnableEventsSendingFieldNumber = 202;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.EnableEventsSendingResponse EnableEventsSending {
      get { return responseCase_ == ResponseOneofCase.EnableEventsSending ? (global::Jalterex.Brirenex.ProtoMessages.EnableEventsSendingResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.EnableEventsSending;
      }
    }

    /// <summary>Field number for the "cancelPeriodicEvent" field.</summary>
    public const int CancelPeriodicEventFieldNumber = 203;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.CancelPeriodicEventResponse CancelPeriodicEvent {
      get { return responseCase_ == ResponseOneofCase.CancelPeriodicEvent ? (global::Jalterex.Brirenex.ProtoMessages.CancelPeriodicEventResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.CancelPeriodicEvent;
      }
    }

    /// <summary>Field number for the "sdpGetConfig" field.</summary>
    public const int SdpGetConfigFieldNumber = 211;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.SdpGetConfigResponse SdpGetConfig {
      get { return responseCase_ == ResponseOneofCase.SdpGetConfig ? (global::Jalterex.Brirenex.ProtoMessages.SdpGetConfigResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.SdpGetConfig;
      }
    }

    /// <summary>Field number for the "debugModeGetSecret" field.</summary>
    public const int DebugModeGetSecretFieldNumber = 220;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.DebugModeGetSecretResponse DebugModeGetSecret {
      get { return responseCase_ == ResponseOneofCase.DebugModeGetSecret ? (global::Jalterex.Brirenex.ProtoMessages.DebugModeGetSecretResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.DebugModeGetSecret;
      }
    }

    /// <summary>Field number for the "debugModeEnable" field.</summary>
    public const int DebugModeEnableFieldNumber = 221;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.DebugModeEnableResponse DebugModeEnable {
      get { return responseCase_ == ResponseOneofCase.DebugModeEnable ? (global::Jalterex.Brirenex.ProtoMessages.DebugModeEnableResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.DebugModeEnable;
      }
    }

    /// <summary>Field number for the "debugModeDisable" field.</summary>
    public const int DebugModeDisableFieldNumber = 222;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Jalterex.Brirenex.ProtoMessages.DebugModeDisableResponse DebugModeDisable {
      get { return responseCase_ == ResponseOneofCase.DebugModeDisable ? (global::Jalterex.Brirenex.ProtoMessages.DebugModeDisableResponse) response_ : null; }
      set {
        response_ = value;
        responseCase_ = value == null ? ResponseOneofCase.None : ResponseOneofCase.DebugModeDisable;
      }
    }

    /// <summary>
    /// The single payload shared by all typed properties. Its runtime type always matches
    /// responseCase_, because every path that changes it (the setters, ClearResponse, the copy
    /// constructor, both merges) writes both fields together, and the getters rely on that pairing
    /// to pick the cast.
    /// </summary>
    private object response_;
    /// <summary>Enum of possible cases for the "Response" oneof.</summary>
    public enum ResponseOneofCase {
      /// <summary>
      /// None marks an empty oneof. Every other value equals the field number of its payload, e.g.
      /// FileDownload is 101, the same as FileDownloadFieldNumber, so (int)ResponseCase is that
      /// field's wire number.
      /// </summary>
      None = 0,
      Ack = 2,
      Nack = 3,
      UnknownRequest = 4,
      GetParam = 5,
      SetParam = 6,
      CfgsecActiveKey = 8,
      CfgsecDmk = 9,
      CfgsecKeysStatus = 10,
      GetSecurityFeatures = 30,
      LogFilters = 33,
      SetLogFilters = 35,
      DfuIdentity = 40,
      StReadParams = 51,
      FileDownload = 101,
      FileUpload = 102,
      FileList = 103,
      FileDelete = 104,
      ProcessMergedCert = 110,
      GetCertificates = 111,
      EnableEventsSending = 202,
      CancelPeriodicEvent = 203,
      SdpGetConfig = 211,
      DebugModeGetSecret = 220,
      DebugModeEnable = 221,
      DebugModeDisable = 222,
    }
    /// <summary>
    /// Starts as None, so a new message has no payload until a setter or a parse sets one.
    /// </summary>
    private ResponseOneofCase responseCase_ = ResponseOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ResponseOneofCase ResponseCase {
      // Check this before reading a payload property. Every payload property except the one named
      // here returns null.
      get { return responseCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearResponse() {
      // Both fields are reset together, so the getters, which test responseCase_, and the
      // serializers, which do the same, agree that nothing is set. RequestId and the unknown
      // fields are left unchanged.
      responseCase_ = ResponseOneofCase.None;
      response_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // Any object that is not a RootResponse, including null, becomes null through as, and the
      // typed overload then returns false.
      return Equals(other as RootResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(RootResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Comparison is by value. It checks the request id first and then each payload property.
      // Because every payload property returns null unless its case is current,
      // object.Equals(null, null) passes for each case that neither side has set, and the only
      // real comparison is between the payloads actually held.
      if (RequestId != other.RequestId) return false;
      if (!object.Equals(Ack, other.Ack)) return false;
      if (!object.Equals(Nack, other.Nack)) return false;
      if (!object.Equals(UnknownRequest, other.UnknownRequest)) return false;
      if (!object.Equals(GetParam, other.GetParam)) return false;
      if (!object.Equals(SetParam, other.SetParam)) return false;
      if (!object.Equals(CfgsecActiveKey, other.CfgsecActiveKey)) return false;
      if (!object.Equals(CfgsecDmk, other.CfgsecDmk)) return false;
      if (!object.Equals(CfgsecKeysStatus, other.CfgsecKeysStatus)) return false;
      if (!object.Equals(GetSecurityFeatures, other.GetSecurityFeatures)) return false;
      if (!object.Equals(LogFilters, other.LogFilters)) return false;
      if (!object.Equals(SetLogFilters, other.SetLogFilters)) return false;
      if (!object.Equals(DfuIdentity, other.DfuIdentity)) return false;
      if (!object.Equals(StReadParams, other.StReadParams)) return false;
      if (!object.Equals(FileDownload, other.FileDownload)) return false;
      if (!object.Equals(FileUpload, other.FileUpload)) return false;
      if (!object.Equals(FileList, other.FileList)) return false;
      if (!object.Equals(FileDelete, other.FileDelete)) return false;
      if (!object.Equals(ProcessMergedCert, other.ProcessMergedCert)) return false;
      if (!object.Equals(GetCertificates, other.GetCertificates)) return false;
      if (!object.Equals(EnableEventsSending, other.EnableEventsSending)) return false;
      if (!object.Equals(CancelPeriodicEvent, other.CancelPeriodicEvent)) return false;
      if (!object.Equals(SdpGetConfig, other.SdpGetConfig)) return false;
      if (!object.Equals(DebugModeGetSecret, other.DebugModeGetSecret)) return false;
      if (!object.Equals(DebugModeEnable, other.DebugModeEnable)) return false;
      if (!object.Equals(DebugModeDisable, other.DebugModeDisable)) return false;
      // Checked after the payloads, so two messages with no payload match here, as do two with the
      // same case and equal payloads. The unknown fields must also be equal for the messages to be
      // equal.
      if (ResponseCase != other.ResponseCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // The hash is built by XOR starting from 1. Each part is added only under the same
      // conditions Equals and the serializer use, so parts for unset fields contribute nothing.
      int hash = 1;
      // Worked example: RequestId 5, no payload and no unknown fields gives 1 ^ 5 = 4, then ^ 0
      // for None leaves 4. With RequestId 0 the hash stays 1.
      if (RequestId != 0) hash ^= RequestId.GetHashCode();
      // Only the current case contributes. Its accessor cannot be null here, because the case
      // check runs before GetHashCode is called on it.
      if (responseCase_ == ResponseOneofCase.Ack) hash ^= Ack.GetHashCode();
      if (responseCase_ == ResponseOneofCase.Nack) hash ^= Nack.GetHashCode();
      if (responseCase_ == ResponseOneofCase.UnknownRequest) hash ^= UnknownRequest.GetHashCode();
      if (responseCase_ == ResponseOneofCase.GetParam) hash ^= GetParam.GetHashCode();
      if (responseCase_ == ResponseOneofCase.SetParam) hash ^= SetParam.GetHashCode();
      if (responseCase_ == ResponseOneofCase.CfgsecActiveKey) hash ^= CfgsecActiveKey.GetHashCode();
      if (responseCase_ == ResponseOneofCase.CfgsecDmk) hash ^= CfgsecDmk.GetHashCode();
      if (responseCase_ == ResponseOneofCase.CfgsecKeysStatus) hash ^= CfgsecKeysStatus.GetHashCode();
      if (responseCase_ == ResponseOneofCase.GetSecurityFeatures) hash ^= GetSecurityFeatures.GetHashCode();
      if (responseCase_ == ResponseOneofCase.LogFilters) hash ^= LogFilters.GetHashCode();
      if (responseCase_ == ResponseOneofCase.SetLogFilters) hash ^= SetLogFilters.GetHashCode();
      if (responseCase_ == ResponseOneofCase.DfuIdentity) hash ^= DfuIdentity.GetHashCode();
      if (responseCase_ == ResponseOneofCase.StReadParams) hash ^= StReadParams.GetHashCode();
      if (responseCase_ == ResponseOneofCase.FileDownload) hash ^= FileDownload.GetHashCode();
      if (responseCase_ == ResponseOneofCase.FileUpload) hash ^= FileUpload.GetHashCode();
      if (responseCase_ == ResponseOneofCase.FileList) hash ^= FileList.GetHashCode();
      if (responseCase_ == ResponseOneofCase.FileDelete) hash ^= FileDelete.GetHashCode();
      if (responseCase_ == ResponseOneofCase.ProcessMergedCert) hash ^= ProcessMergedCert.GetHashCode();
      if (responseCase_ == ResponseOneofCase.GetCertificates) hash ^= GetCertificates.GetHashCode();
      if (responseCase_ == ResponseOneofCase.EnableEventsSending) hash ^= EnableEventsSending.GetHashCode();
      if (responseCase_ == ResponseOneofCase.CancelPeriodicEvent) hash ^= CancelPeriodicEvent.GetHashCode();
      if (responseCase_ == ResponseOneofCase.SdpGetConfig) hash ^= SdpGetConfig.GetHashCode();
      if (responseCase_ == ResponseOneofCase.DebugModeGetSecret) hash ^= DebugModeGetSecret.GetHashCode();
      if (responseCase_ == ResponseOneofCase.DebugModeEnable) hash ^= DebugModeEnable.GetHashCode();
      if (responseCase_ == ResponseOneofCase.DebugModeDisable) hash ^= DebugModeDisable.GetHashCode();
      // The case number is mixed in as well, e.g. Ack adds ^ 2 on top of its payload hash.
      hash ^= (int) responseCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON text for logs and the debugger view. It is not the binary wire
      // format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the library, which calls InternalWriteTo below with a WriteContext
      // over the same output.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Field 1 is written as a varint. Tag 8 is 1 << 3 | 0, meaning field 1 with wire type 0. It
      // is skipped when 0, so a zero id costs no bytes.
      if (RequestId != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(RequestId);
      }
      // At most one of the payload blocks below writes, since each compares responseCase_ with a
      // different case. They follow ascending field number, after the id and before the unknown
      // fields.
      if (responseCase_ == ResponseOneofCase.Ack) {
        // Tag 18 is 2 << 3 | 2: field 2 with the length-delimited wire type. WriteMessage then
        // writes the payload length followed by its bytes.
        output.WriteRawTag(18);
        output.WriteMessage(Ack);
      }
      if (responseCase_ == ResponseOneofCase.Nack) {
        // 26 = 3 << 3 | 2.
        output.WriteRawTag(26);
        output.WriteMessage(Nack);
      }
      if (responseCase_ == ResponseOneofCase.UnknownRequest) {
        // 34 = 4 << 3 | 2.
        output.WriteRawTag(34);
        output.WriteMessage(UnknownRequest);
      }
      if (responseCase_ == ResponseOneofCase.GetParam) {
        // 42 = 5 << 3 | 2.
        output.WriteRawTag(42);
        output.WriteMessage(GetParam);
      }
      if (responseCase_ == ResponseOneofCase.SetParam) {
        // 50 = 6 << 3 | 2.
        output.WriteRawTag(50);
        output.WriteMessage(SetParam);
      }
      if (responseCase_ == ResponseOneofCase.CfgsecActiveKey) {
        // 66 = 8 << 3 | 2.
        output.WriteRawTag(66);
        output.WriteMessage(CfgsecActiveKey);
      }
      if (responseCase_ == ResponseOneofCase.CfgsecDmk) {
        // 74 = 9 << 3 | 2.
        output.WriteRawTag(74);
        output.WriteMessage(CfgsecDmk);
      }
      if (responseCase_ == ResponseOneofCase.CfgsecKeysStatus) {
        // 82 = 10 << 3 | 2. This is still below 128, so the tag fits in one byte.
        output.WriteRawTag(82);
        output.WriteMessage(CfgsecKeysStatus);
      }
      if (responseCase_ == ResponseOneofCase.GetSecurityFeatures) {
        // The tag 30 << 3 | 2 = 242 does not fit in one varint byte. Its low seven bits, 114, plus
        // the continuation bit 128 give 242, and 242 >> 7 = 1 follows, hence the pair 242, 1.
        output.WriteRawTag(242, 1);
        output.WriteMessage(GetSecurityFeatures);
      }
      if (responseCase_ == ResponseOneofCase.LogFilters) {
        // 266 = 33 << 3 | 2. 266 & 127 = 10, plus 128 is 138, and 266 >> 7 = 2.
        output.WriteRawTag(138, 2);
        output.WriteMessage(LogFilters);
      }
      if (responseCase_ == ResponseOneofCase.SetLogFilters) {
        // 282 = 35 << 3 | 2. 282 & 127 = 26, plus 128 is 154, and 282 >> 7 = 2.
        output.WriteRawTag(154, 2);
        output.WriteMessage(SetLogFilters);
      }
      if (responseCase_ == ResponseOneofCase.DfuIdentity) {
        // 322 = 40 << 3 | 2. 322 & 127 = 66, plus 128 is 194, and 322 >> 7 = 2.
        output.WriteRawTag(194, 2);
        output.WriteMessage(DfuIdentity);
      }
      if (responseCase_ == ResponseOneofCase.StReadParams) {
        // 410 = 51 << 3 | 2. 410 & 127 = 26, plus 128 is 154, and 410 >> 7 = 3.
        output.WriteRawTag(154, 3);
        output.WriteMessage(StReadParams);
      }
      if (responseCase_ == ResponseOneofCase.FileDownload) {
        // 810 = 101 << 3 | 2. 810 & 127 = 42, plus 128 is 170, and 810 >> 7 = 6.
        output.WriteRawTag(170, 6);
        output.WriteMessage(FileDownload);
      }
      if (responseCase_ == ResponseOneofCase.FileUpload) {
        // 818 = 102 << 3 | 2. The low bits 50 plus 128 give 178, then 6.
        output.WriteRawTag(178, 6);
        output.WriteMessage(FileUpload);
      }
      if (responseCase_ == ResponseOneofCase.FileList) {
        // 826 = 103 << 3 | 2. The low bits 58 plus 128 give 186, then 6.
        output.WriteRawTag(186, 6);
        output.WriteMessage(FileList);
      }
      if (responseCase_ == ResponseOneofCase.FileDelete) {
        // 834 = 104 << 3 | 2. The low bits 66 plus 128 give 194, then 6.
        output.WriteRawTag(194, 6);
        output.WriteMessage(FileDelete);
      }
      if (responseCase_ == ResponseOneofCase.ProcessMergedCert) {
        // 882 = 110 << 3 | 2. The low bits 114 plus 128 give 242, then 6.
        output.WriteRawTag(242, 6);
        output.WriteMessage(ProcessMergedCert);
      }
      if (responseCase_ == ResponseOneofCase.GetCertificates) {
        // 890 = 111 << 3 | 2. The low bits 122 plus 128 give 250, then 6.
        output.WriteRawTag(250, 6);
        output.WriteMessage(GetCertificates);
      }
      if (responseCase_ == ResponseOneofCase.EnableEventsSending) {
        // 1618 = 202 << 3 | 2. 1618 & 127 = 82, plus 128 is 210, and 1618 >> 7 = 12.
        output.WriteRawTag(210, 12);
        output.WriteMessage(EnableEventsSending);
      }
      if (responseCase_ == ResponseOneofCase.CancelPeriodicEvent) {
        // 1626 = 203 << 3 | 2. The low bits 90 plus 128 give 218, then 12.
        output.WriteRawTag(218, 12);
        output.WriteMessage(CancelPeriodicEvent);
      }
      if (responseCase_ == ResponseOneofCase.SdpGetConfig) {
        // 1690 = 211 << 3 | 2. 1690 & 127 = 26, plus 128 is 154, and 1690 >> 7 = 13.
        output.WriteRawTag(154, 13);
        output.WriteMessage(SdpGetConfig);
      }
      if (responseCase_ == ResponseOneofCase.DebugModeGetSecret) {
        // 1762 = 220 << 3 | 2. The low bits 98 plus 128 give 226, then 13.
        output.WriteRawTag(226, 13);
        output.WriteMessage(DebugModeGetSecret);
      }
      if (responseCase_ == ResponseOneofCase.DebugModeEnable) {
        // 1770 = 221 << 3 | 2. The low bits 106 plus 128 give 234, then 13.
        output.WriteRawTag(234, 13);
        output.WriteMessage(DebugModeEnable);
      }
      if (responseCase_ == ResponseOneofCase.DebugModeDisable) {
        // 1778 = 222 << 3 | 2. The low bits 114 plus 128 give 242, then 13.
        output.WriteRawTag(242, 13);
        output.WriteMessage(DebugModeDisable);
      }
      if (_unknownFields != null) {
        // Unknown fields go last, after every known field. A message parsed with fields this class
        // does not know writes them back out instead of dropping them.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Must add up to exactly the bytes InternalWriteTo emits, under the same conditions and with
      // the same tag lengths, because a length prefix written for this message as a nested field
      // is taken from this count.
      int size = 0;
      if (RequestId != 0) {
        // One byte for tag 8 plus the varint length of the id. For example, RequestId 300 needs 2
        // varint bytes, so 3 in all; RequestId 1 needs 2 in all.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(RequestId);
      }
      if (responseCase_ == ResponseOneofCase.Ack) {
        // One tag byte plus what ComputeMessageSize returns, which counts the length prefix as
        // well as the Ack body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Ack);
      }
      if (responseCase_ == ResponseOneofCase.Nack) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Nack);
      }
      if (responseCase_ == ResponseOneofCase.UnknownRequest) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnknownRequest);
      }
      if (responseCase_ == ResponseOneofCase.GetParam) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(GetParam);
      }
      if (responseCase_ == ResponseOneofCase.SetParam) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SetParam);
      }
      if (responseCase_ == ResponseOneofCase.CfgsecActiveKey) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CfgsecActiveKey);
      }
      if (responseCase_ == ResponseOneofCase.CfgsecDmk) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CfgsecDmk);
      }
      if (responseCase_ == ResponseOneofCase.CfgsecKeysStatus) {
        // Field 10 is the last payload whose tag is one byte, matching the single byte 82 written
        // for it.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CfgsecKeysStatus);
      }
      if (responseCase_ == ResponseOneofCase.GetSecurityFeatures) {
        // Two bytes here, because tags from field 30 upward take two varint bytes, as in
        // InternalWriteTo. For example, a 5-byte payload adds 2 + 1 + 5 = 8.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(GetSecurityFeatures);
      }
      if (responseCase_ == ResponseOneofCase.LogFilters) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LogFilters);
      }
      if (responseCase_ == ResponseOneofCase.SetLogFilters) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SetLogFilters);
      }
      if (responseCase_ == ResponseOneofCase.DfuIdentity) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DfuIdentity);
      }
      if (responseCase_ == ResponseOneofCase.StReadParams) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StReadParams);
      }
      if (responseCase_ == ResponseOneofCase.FileDownload) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(FileDownload);
      }
      if (responseCase_ == ResponseOneofCase.FileUpload) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(FileUpload);
      }
      if (responseCase_ == ResponseOneofCase.FileList) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(FileList);
      }
      if (responseCase_ == ResponseOneofCase.FileDelete) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(FileDelete);
      }
      if (responseCase_ == ResponseOneofCase.ProcessMergedCert) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ProcessMergedCert);
      }
      if (responseCase_ == ResponseOneofCase.GetCertificates) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(GetCertificates);
      }
      if (responseCase_ == ResponseOneofCase.EnableEventsSending) {
        // Fields 202 to 222 still need only two tag bytes, since their tag values stay below
        // 16384, the point where a varint grows to three bytes.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(EnableEventsSending);
      }
      if (responseCase_ == ResponseOneofCase.CancelPeriodicEvent) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CancelPeriodicEvent);
      }
      if (responseCase_ == ResponseOneofCase.SdpGetConfig) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SdpGetConfig);
      }
      if (responseCase_ == ResponseOneofCase.DebugModeGetSecret) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DebugModeGetSecret);
      }
      if (responseCase_ == ResponseOneofCase.DebugModeEnable) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DebugModeEnable);
      }
      if (responseCase_ == ResponseOneofCase.DebugModeDisable) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DebugModeDisable);
      }
      if (_unknownFields != null) {
        // Unknown fields are counted with their own stored tags and lengths, matching what
        // _unknownFields.WriteTo emits.
        size += _unknownFields.CalculateSize();
      }
      // Zero is returned for a message with id 0, no payload and no unknown fields, which then
      // serializes to no bytes at all.
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(RootResponse other) {
      // Merging from null does nothing rather than throwing.
      if (other == null) {
        return;
      }
      // A zero id in other means unset, so it never overwrites this id. A nonzero id replaces it.
      if (other.RequestId != 0) {
        RequestId = other.RequestId;
      }
      // When this message already holds the same case, other's payload is merged into that object.
      // When it holds a different case or none, the getter returns null, a new empty payload takes
      // the slot, and the old case is dropped. Example: this has Ack, other has Nack, so the
      // result holds only a new NACKResponse merged from other's Nack.
      switch (other.ResponseCase) {
        case ResponseOneofCase.Ack:
          if (Ack == null) {
            Ack = new global::Jalterex.Brirenex.ProtoMessages.ACKResponse();
          }
          // Merges into the object already held by this message, so any other reference to that
          // same Ack instance sees the change. Other's Ack is read but not stored by reference.
          Ack.MergeFrom(other.Ack);
          break;
        case ResponseOneofCase.Nack:
          if (Nack == null) {
            Nack = new global::Jalterex.Brirenex.ProtoMessages.NACKResponse();
          }
          // The same rule applies to every case below. When other's case is None, no branch runs
          // and this message keeps its own payload.
          Nack.MergeFrom(other.Nack);
          break;
        case ResponseOneofCase.UnknownRequest:
          if (UnknownRequest == null) {
            UnknownRequest = new global::Jalterex.Brirenex.ProtoMessages.UnknownRequestResponse();
          }
          UnknownRequest.MergeFrom(other.UnknownRequest);
          break;
        case ResponseOneofCase.GetParam:
          if (GetParam == null) {
            GetParam = new global::Jalterex.Brirenex.ProtoMessages.GetParametersResponse();
          }
          GetParam.MergeFrom(other.GetParam);
          break;
        case ResponseOneofCase.SetParam:
          if (SetParam == null) {
            SetParam = new global::Jalterex.Brirenex.ProtoMessages.SetParametersResponse();
          }
          SetParam.MergeFrom(other.SetParam);
          break;
        case ResponseOneofCase.CfgsecActiveKey:
          if (CfgsecActiveKey == null) {
            CfgsecActiveKey = new global::Jalterex.Brirenex.ProtoMessages.CfgSecActiveKeyResponse();
          }
          CfgsecActiveKey.MergeFrom(other.CfgsecActiveKey);
          break;
        case ResponseOneofCase.CfgsecDmk:
          if (CfgsecDmk == null) {
            CfgsecDmk = new global::Jalterex.Brirenex.ProtoMessages.CfgSecDmkResponse();
          }
          CfgsecDmk.MergeFrom(other.CfgsecDmk);
          break;
        case ResponseOneofCase.CfgsecKeysStatus:
          if (CfgsecKeysStatus == null) {
            CfgsecKeysStatus = new global::Jalterex.Brirenex.ProtoMessages.CfgSecKeysStatusResponse();
          }
          CfgsecKeysStatus.MergeFrom(other.CfgsecKeysStatus);
          break;
        case ResponseOneofCase.GetSecurityFeatures:
          if (GetSecurityFeatures == null) {
            GetSecurityFeatures = new global::Jalterex.Brirenex.ProtoMessages.GetSecurityFeaturesResponse();
          }
          GetSecurityFeatures.MergeFrom(other.GetSecurityFeatures);
          break;
        case ResponseOneofCase.LogFilters:
          if (LogFilters == null) {
            LogFilters = new global::Jalterex.Brirenex.ProtoMessages.PredefinedLogFiltersResponse();
          }
          LogFilters.MergeFrom(other.LogFilters);
          break;
        case ResponseOneofCase.SetLogFilters:
          if (SetLogFilters == null) {
            SetLogFilters = new global::Jalterex.Brirenex.ProtoMessages.SetPredefinedLogFiltersResponse();
          }
          SetLogFilters.MergeFrom(other.SetLogFilters);
          break;
        case ResponseOneofCase.DfuIdentity:
          if (DfuIdentity == null) {
            DfuIdentity = new global::Jalterex.Brirenex.ProtoMessages.DfuIdentityResponse();
          }
          DfuIdentity.MergeFrom(other.DfuIdentity);
          break;
        case ResponseOneofCase.StReadParams:
          if (StReadParams == null) {
            StReadParams = new global::Jalterex.Brirenex.ProtoMessages.STReadParametersResponse();
          }
          StReadParams.MergeFrom(other.StReadParams);
          break;
        case ResponseOneofCase.FileDownload:
          if (FileDownload == null) {
            FileDownload = new global::Jalterex.Brirenex.ProtoMessages.FileDownloadResponse();
          }
          FileDownload.MergeFrom(other.FileDownload);
          break;
        case ResponseOneofCase.FileUpload:
          if (FileUpload == null) {
            FileUpload = new global::Jalterex.Brirenex.ProtoMessages.FileUploadResponse();
          }
          FileUpload.MergeFrom(other.FileUpload);
          break;
        case ResponseOneofCase.FileList:
          if (FileList == null) {
            FileList = new global::Jalterex.Brirenex.ProtoMessages.FileListByTypeResponse();
          }
          FileList.MergeFrom(other.FileList);
          break;
        case ResponseOneofCase.FileDelete:
          if (FileDelete == null) {
            FileDelete = new global::Jalterex.Brirenex.ProtoMessages.FileDeleteByTypeResponse();
          }
          FileDelete.MergeFrom(other.FileDelete);
          break;
        case ResponseOneofCase.ProcessMergedCert:
          if (ProcessMergedCert == null) {
            ProcessMergedCert = new global::Jalterex.Brirenex.ProtoMessages.ProcessMergedCertificateResponse();
          }
          ProcessMergedCert.MergeFrom(other.ProcessMergedCert);
          break;
        case ResponseOneofCase.GetCertificates:
          if (GetCertificates == null) {
            GetCertificates = new global::Jalterex.Brirenex.ProtoMessages.GetCertificatesResponse();
          }
          GetCertificates.MergeFrom(other.GetCertificates);
          break;
        case ResponseOneofCase.EnableEventsSending:
          if (EnableEventsSending == null) {
            EnableEventsSending = new global::Jalterex.Brirenex.ProtoMessages.EnableEventsSendingResponse();
          }
          EnableEventsSending.MergeFrom(other.EnableEventsSending);
          break;
        case ResponseOneofCase.CancelPeriodicEvent:
          if (CancelPeriodicEvent == null) {
            CancelPeriodicEvent = new global::Jalterex.Brirenex.ProtoMessages.CancelPeriodicEventResponse();
          }
          CancelPeriodicEvent.MergeFrom(other.CancelPeriodicEvent);
          break;
        case ResponseOneofCase.SdpGetConfig:
          if (SdpGetConfig == null) {
            SdpGetConfig = new global::Jalterex.Brirenex.ProtoMessages.SdpGetConfigResponse();
          }
          SdpGetConfig.MergeFrom(other.SdpGetConfig);
          break;
        case ResponseOneofCase.DebugModeGetSecret:
          if (DebugModeGetSecret == null) {
            DebugModeGetSecret = new global::Jalterex.Brirenex.ProtoMessages.DebugModeGetSecretResponse();
          }
          DebugModeGetSecret.MergeFrom(other.DebugModeGetSecret);
          break;
        case ResponseOneofCase.DebugModeEnable:
          if (DebugModeEnable == null) {
            DebugModeEnable = new global::Jalterex.Brirenex.ProtoMessages.DebugModeEnableResponse();
          }
          DebugModeEnable.MergeFrom(other.DebugModeEnable);
          break;
        case ResponseOneofCase.DebugModeDisable:
          if (DebugModeDisable == null) {
            DebugModeDisable = new global::Jalterex.Brirenex.ProtoMessages.DebugModeDisableResponse();
          }
          DebugModeDisable.MergeFrom(other.DebugModeDisable);
          break;
      }

      // The unknown fields of both messages are combined, and the result is stored back because
      // the call may return a different set object than it was given.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // The library reads from the stream and calls InternalMergeFrom below. This merges into the
      // current contents rather than clearing them first; callers wanting a fresh message should
      // start from a new instance or the Parser.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      // Reads one tag at a time until ReadTag returns 0, which marks the end of the input. Each
      // tag packs the field number shifted left by 3 with the wire type in the low three bits.
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      // Wire type 4 ends a group. Parsing stops there without consuming further fields, and the
      // tag is not stored anywhere.
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            // Any tag not matched below is kept in the unknown field set instead of being
            // rejected. This includes a known field number with an unexpected wire type, such as
            // tag 10 for field 1.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // If field 1 appears more than once, each read overwrites the last, so the final value
            // wins.
            RequestId = input.ReadUInt32();
            break;
          }
          // Each payload case builds a fresh object. It first copies in the current payload when
          // this same case is already set, then reads the new bytes into it. Two occurrences of
          // field 2 therefore merge, while a payload of any other case seen earlier is replaced.
          case 18: {
            global::Jalterex.Brirenex.ProtoMessages.ACKResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.ACKResponse();
            if (responseCase_ == ResponseOneofCase.Ack) {
              subBuilder.MergeFrom(Ack);
            }
            // ReadMessage reads the length prefix and parses exactly that many bytes into
            // subBuilder.
            input.ReadMessage(subBuilder);
            // Assigning through the setter switches responseCase_ to Ack and drops any other
            // payload.
            Ack = subBuilder;
            break;
          }
          // 26 is field 3, the Nack payload. It follows the same read-merge-assign steps as Ack.
          case 26: {
            global::Jalterex.Brirenex.ProtoMessages.NACKResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.NACKResponse();
            if (responseCase_ == ResponseOneofCase.Nack) {
              subBuilder.MergeFrom(Nack);
            }
            input.ReadMessage(subBuilder);
            Nack = subBuilder;
            break;
          }
          // 34 is field 4.
          case 34: {
            global::Jalterex.Brirenex.ProtoMessages.UnknownRequestResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.UnknownRequestResponse();
            if (responseCase_ == ResponseOneofCase.UnknownRequest) {
              subBuilder.MergeFrom(UnknownRequest);
            }
            input.ReadMessage(subBuilder);
            UnknownRequest = subBuilder;
            break;
          }
          // 42 is field 5.
          case 42: {
            global::Jalterex.Brirenex.ProtoMessages.GetParametersResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.GetParametersResponse();
            if (responseCase_ == ResponseOneofCase.GetParam) {
              subBuilder.MergeFrom(GetParam);
            }
            input.ReadMessage(subBuilder);
            GetParam = subBuilder;
            break;
          }
          // 50 is field 6.
          case 50: {
            global::Jalterex.Brirenex.ProtoMessages.SetParametersResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.SetParametersResponse();
            if (responseCase_ == ResponseOneofCase.SetParam) {
              subBuilder.MergeFrom(SetParam);
            }
            input.ReadMessage(subBuilder);
            SetParam = subBuilder;
            break;
          }
          // 66 is field 8.
          case 66: {
            global::Jalterex.Brirenex.ProtoMessages.CfgSecActiveKeyResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.CfgSecActiveKeyResponse();
            if (responseCase_ == ResponseOneofCase.CfgsecActiveKey) {
              subBuilder.MergeFrom(CfgsecActiveKey);
            }
            input.ReadMessage(subBuilder);
            CfgsecActiveKey = subBuilder;
            break;
          }
          // 74 is field 9.
          case 74: {
            global::Jalterex.Brirenex.ProtoMessages.CfgSecDmkResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.CfgSecDmkResponse();
            if (responseCase_ == ResponseOneofCase.CfgsecDmk) {
              subBuilder.MergeFrom(CfgsecDmk);
            }
            input.ReadMessage(subBuilder);
            CfgsecDmk = subBuilder;
            break;
          }
          // 82 is field 10, the last single-byte tag here.
          case 82: {
            global::Jalterex.Brirenex.ProtoMessages.CfgSecKeysStatusResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.CfgSecKeysStatusResponse();
            if (responseCase_ == ResponseOneofCase.CfgsecKeysStatus) {
              subBuilder.MergeFrom(CfgsecKeysStatus);
            }
            input.ReadMessage(subBuilder);
            CfgsecKeysStatus = subBuilder;
            break;
          }
          // 242 is the decoded value of the two-byte tag written as 242, 1 for field 30, not the
          // first raw byte. ReadTag returns whole varint values.
          case 242: {
            global::Jalterex.Brirenex.ProtoMessages.GetSecurityFeaturesResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.GetSecurityFeaturesResponse();
            if (responseCase_ == ResponseOneofCase.GetSecurityFeatures) {
              subBuilder.MergeFrom(GetSecurityFeatures);
            }
            input.ReadMessage(subBuilder);
            GetSecurityFeatures = subBuilder;
            break;
          }
          // 266 is the decoded tag for field 33, written as the bytes 138, 2.
          case 266: {
            global::Jalterex.Brirenex.ProtoMessages.PredefinedLogFiltersResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.PredefinedLogFiltersResponse();
            if (responseCase_ == ResponseOneofCase.LogFilters) {
              subBuilder.MergeFrom(LogFilters);
            }
            input.ReadMessage(subBuilder);
            LogFilters = subBuilder;
            break;
          }
          // 282 is field 35, written as 154, 2.
          case 282: {
            global::Jalterex.Brirenex.ProtoMessages.SetPredefinedLogFiltersResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.SetPredefinedLogFiltersResponse();
            if (responseCase_ == ResponseOneofCase.SetLogFilters) {
              subBuilder.MergeFrom(SetLogFilters);
            }
            input.ReadMessage(subBuilder);
            SetLogFilters = subBuilder;
            break;
          }
          // 322 is field 40, written as 194, 2.
          case 322: {
            global::Jalterex.Brirenex.ProtoMessages.DfuIdentityResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.DfuIdentityResponse();
            if (responseCase_ == ResponseOneofCase.DfuIdentity) {
              subBuilder.MergeFrom(DfuIdentity);
            }
            input.ReadMessage(subBuilder);
            DfuIdentity = subBuilder;
            break;
          }
          // 410 is field 51, written as 154, 3.
          case 410: {
            global::Jalterex.Brirenex.ProtoMessages.STReadParametersResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.STReadParametersResponse();
            if (responseCase_ == ResponseOneofCase.StReadParams) {
              subBuilder.MergeFrom(StReadParams);
            }
            input.ReadMessage(subBuilder);
            StReadParams = subBuilder;
            break;
          }
          // 810 is field 101, written as 170, 6.
          case 810: {
            global::Jalterex.Brirenex.ProtoMessages.FileDownloadResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.FileDownloadResponse();
            if (responseCase_ == ResponseOneofCase.FileDownload) {
              subBuilder.MergeFrom(FileDownload);
            }
            input.ReadMessage(subBuilder);
            FileDownload = subBuilder;
            break;
          }
          // 818 is field 102, written as 178, 6.
          case 818: {
            global::Jalterex.Brirenex.ProtoMessages.FileUploadResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.FileUploadResponse();
            if (responseCase_ == ResponseOneofCase.FileUpload) {
              subBuilder.MergeFrom(FileUpload);
            }
            input.ReadMessage(subBuilder);
            FileUpload = subBuilder;
            break;
          }
          // 826 is field 103, written as 186, 6.
          case 826: {
            global::Jalterex.Brirenex.ProtoMessages.FileListByTypeResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.FileListByTypeResponse();
            if (responseCase_ == ResponseOneofCase.FileList) {
              subBuilder.MergeFrom(FileList);
            }
            input.ReadMessage(subBuilder);
            FileList = subBuilder;
            break;
          }
          // 834 is field 104, written as 194, 6.
          case 834: {
            global::Jalterex.Brirenex.ProtoMessages.FileDeleteByTypeResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.FileDeleteByTypeResponse();
            if (responseCase_ == ResponseOneofCase.FileDelete) {
              subBuilder.MergeFrom(FileDelete);
            }
            input.ReadMessage(subBuilder);
            FileDelete = subBuilder;
            break;
          }
          // 882 is field 110, written as 242, 6.
          case 882: {
            global::Jalterex.Brirenex.ProtoMessages.ProcessMergedCertificateResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.ProcessMergedCertificateResponse();
            if (responseCase_ == ResponseOneofCase.ProcessMergedCert) {
              subBuilder.MergeFrom(ProcessMergedCert);
            }
            input.ReadMessage(subBuilder);
            ProcessMergedCert = subBuilder;
            break;
          }
          // 890 is field 111, written as 250, 6.
          case 890: {
            global::Jalterex.Brirenex.ProtoMessages.GetCertificatesResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.GetCertificatesResponse();
            if (responseCase_ == ResponseOneofCase.GetCertificates) {
              subBuilder.MergeFrom(GetCertificates);
            }
            input.ReadMessage(subBuilder);
            GetCertificates = subBuilder;
            break;
          }
          // 1618 is field 202, written as 210, 12.
          case 1618: {
            global::Jalterex.Brirenex.ProtoMessages.EnableEventsSendingResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.EnableEventsSendingResponse();
            if (responseCase_ == ResponseOneofCase.EnableEventsSending) {
              subBuilder.MergeFrom(EnableEventsSending);
            }
            input.ReadMessage(subBuilder);
            EnableEventsSending = subBuilder;
            break;
          }
          // 1626 is field 203, written as 218, 12.
          case 1626: {
            global::Jalterex.Brirenex.ProtoMessages.CancelPeriodicEventResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.CancelPeriodicEventResponse();
            if (responseCase_ == ResponseOneofCase.CancelPeriodicEvent) {
              subBuilder.MergeFrom(CancelPeriodicEvent);
            }
            input.ReadMessage(subBuilder);
            CancelPeriodicEvent = subBuilder;
            break;
          }
          // 1690 is field 211, written as 154, 13.
          case 1690: {
            global::Jalterex.Brirenex.ProtoMessages.SdpGetConfigResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.SdpGetConfigResponse();
            if (responseCase_ == ResponseOneofCase.SdpGetConfig) {
              subBuilder.MergeFrom(SdpGetConfig);
            }
            input.ReadMessage(subBuilder);
            SdpGetConfig = subBuilder;
            break;
          }
          // 1762 is field 220, written as 226, 13.
          case 1762: {
            global::Jalterex.Brirenex.ProtoMessages.DebugModeGetSecretResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.DebugModeGetSecretResponse();
            if (responseCase_ == ResponseOneofCase.DebugModeGetSecret) {
              subBuilder.MergeFrom(DebugModeGetSecret);
            }
            input.ReadMessage(subBuilder);
            DebugModeGetSecret = subBuilder;
            break;
          }
          // 1770 is field 221, written as 234, 13.
          case 1770: {
            global::Jalterex.Brirenex.ProtoMessages.DebugModeEnableResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.DebugModeEnableResponse();
            if (responseCase_ == ResponseOneofCase.DebugModeEnable) {
              subBuilder.MergeFrom(DebugModeEnable);
            }
            input.ReadMessage(subBuilder);
            DebugModeEnable = subBuilder;
            break;
          }
          // 1778 is field 222, written as 242, 13. It is the highest payload field this parser
          // recognises; higher numbers fall to the default branch.
          case 1778: {
            global::Jalterex.Brirenex.ProtoMessages.DebugModeDisableResponse subBuilder = new global::Jalterex.Brirenex.ProtoMessages.DebugModeDisableResponse();
            if (responseCase_ == ResponseOneofCase.DebugModeDisable) {
              subBuilder.MergeFrom(DebugModeDisable);
            }
            input.ReadMessage(subBuilder);
            // As with every case, the last payload read decides ResponseCase once the loop ends.
            DebugModeDisable = subBuilder;
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
