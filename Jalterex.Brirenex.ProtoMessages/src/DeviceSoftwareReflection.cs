#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Jalterex.Brirenex.ProtoMessages {

  /// <summary>Holder for reflection information generated from device_software.proto</summary>
  public static class DeviceSoftwareReflection {
    #region Descriptor

    /// <summary>
    /// Entry point for runtime reflection over this schema. The first read runs the static
    /// constructor, and the CLR guarantees that it runs once and under a lock, so concurrent first
    /// readers all see the same instance. If construction throws, for example on malformed Base64
    /// or a dependency that does not match, every later access fails with a
    /// TypeInitializationException instead of retrying.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only by the static constructor. Once that constructor has completed without error
    /// it is never null, so the getter needs no lazy check.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Execution order matters here. The descriptor bytes must be decoded before they can be
    /// linked, and each imported schema's Descriptor must already exist. Reading those properties
    /// inside the array below triggers their own static constructors first.
    /// </summary>
    static DeviceSoftwareReflection() {
      // The Base64 text is stored as many short literals that string.Concat joins into one string
      // before decoding. The decoded bytes are a serialized FileDescriptorProto.
      // Convert.FromBase64String throws FormatException if the joined text is not valid Base64,
      // and that exception surfaces as the type-initialization failure described on the property.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
        "ChVkZXZpY2Vfc29mdHdhcmUucHJvdG8SBVBST1RPGgxjb25maWcucHJvdG8a",
        "DGNvbW1vbi5wcm90bxoTZmlsZV90cmFuc2Zlci5wcm90bxoVc3RhdHVzX3Ry",
        "YW5zZmVyLnByb3RvGhtldmVudHNfbWFuYWdlcl9jb25maWcucHJvdG8aDnNl",
        "Y3VyaXR5LnByb3RvGglkZnUucHJvdG8aEWxvZ19maWx0ZXJzLnByb3RvGhFj",
        "ZXJ0aWZpY2F0ZS5wcm90bxoLZGVidWcucHJvdG8i4BIKC1Jvb3RSZXF1ZXN0",
        "EhIKCnJlcXVlc3RfaWQYASABKA0SKAoHY29ubmVjdBgCIAEoCzIVLlBST1RP",
        "LkNvbm5lY3RSZXF1ZXN0SAASLgoKZGlzY29ubmVjdBgDIAEoCzIYLlBST1RP",
        "LkRpc2Nvbm5lY3RSZXF1ZXN0SAASMQoKZ2V0X3BhcmFtcxgEIAEoCzIbLlBS",
        "T1RPLkdldFBhcmFtZXRlcnNSZXF1ZXN0SAASMQoKc2V0X3BhcmFtcxgFIAEo",
        "CzIbLlBST1RPLlNldFBhcmFtZXRlcnNSZXF1ZXN0SAASNQoJZ2V0X3RhYmxl",
        "GAYgASgLMiAuUFJPVE8uR2V0UGFyYW1ldGVyc1RhYmxlUmVxdWVzdEgAEjMK",
        "C3NhdmVfcGFyYW1zGAcgASgLMhwuUFJPVE8uU2F2ZVBhcmFtZXRlcnNSZXF1",
        "ZXN0SAASMwoLbG9hZF9wYXJhbXMYCCABKAsyHC5QUk9UTy5Mb2FkUGFyYW1l",
        "dGVyc1JlcXVlc3RIABI1CgxyZXNldF9wYXJhbXMYCSABKAsyHS5QUk9UTy5S",
        "ZXNldFBhcmFtZXRlcnNSZXF1ZXN0SAASMgoNc2ltX3Bpbl9lbnRlchgLIAEo",
        "CzIZLlBST1RPLlNpbVBJTkVudGVyUmVxdWVzdEgAEjQKDnNpbV9waW5fZW5h",
        "YmxlGAwgASgLMhouUFJPVE8uU2ltUElORW5hYmxlUmVxdWVzdEgAEjQKDnNp",
        "bV9waW5fY2hhbmdlGA0gASgLMhouUFJPVE8uU2ltUElOQ2hhbmdlUmVxdWVz",
        "dEgAEjoKEXNpbV9jaGFuZ2VfYWN0aXZlGA4gASgLMh0uUFJPVE8uU2ltQ2hh",
        "bmdlQWN0aXZlUmVxdWVzdEgAEjQKDmNmZ3NlY19zZXRfa2V5GA8gASgLMhou",
        "UFJPVE8uQ2ZnU2VjU2V0S2V5UmVxdWVzdEgAEkEKFWNmZ3NlY19nZXRfYWN0",
        "aXZlX2tleRgQIAEoCzIgLlBST1RPLkNmZ1NlY0dldEFjdGl2ZUtleVJlcXVl",
        "c3RIABI5ChBjZmdzZWNfYXV0aG9yaXNlGBEgASgLMh0uUFJPVE8uQ2ZnU2Vj",
        "QXV0aG9yaXNlUmVxdWVzdEgAEkMKFmNmZ3NlY19nZXRfYXV0aF9zdGF0dXMY",
        "EiABKAsyIS5QUk9UTy5DZmdTZWNHZXRBdXRoU3RhdHVzUmVxdWVzdEgAEjQK",
        "DmNmZ3NlY19nZXRfZG1rGBMgASgLMhouUFJPVE8uQ2ZnU2VjR2V0RG1rUmVx",
        "dWVzdEgAEkMKFmNmZ3NlY19nZXRfa2V5c19zdGF0dXMYFCABKAsyIS5QUk9U",
        "Ty5DZmdTZWNHZXRLZXlzU3RhdHVzUmVxdWVzdEgAEjgKEGNmZ3NlY19jaGVj",
        "a19rZXkYFSABKAsyHC5QUk9UTy5DZmdTZWNDaGVja0tleVJlcXVlc3RIABJC",
        "ChVnZXRfc2VjdXJpdHlfZmVhdHVyZXMYHiABKAsyIS5QUk9UTy5HZXRTZWN1",
        "cml0eUZlYXR1cmVzUmVxdWVzdEgAEkIKEHNhdmVfbG9nX2ZpbHRlcnMYHyAB",
        "KAsyJi5QUk9UTy5TYXZlUHJlZGVmaW5lZExvZ0ZpbHRlcnNSZXF1ZXN0SAAS",
        "RAoRcmVzZXRfbG9nX2ZpbHRlcnMYICABKAsyJy5QUk9UTy5SZXNldFByZWRl",
        "ZmluZWRMb2dGaWx0ZXJzUmVxdWVzdEgAEkcKE2dldF9hbGxfbG9nX2ZpbHRl",
        "cnMYISABKAsyKC5QUk9UTy5HZXRBbGxQcmVkZWZpbmVkTG9nRmlsdGVyc1Jl",
        "cXVlc3RIABJACg9nZXRfbG9nX2ZpbHRlcnMYIiABKAsyJS5QUk9UTy5HZXRQ",
        "cmVkZWZpbmVkTG9nRmlsdGVyc1JlcXVlc3RIABJACg9zZXRfbG9nX2ZpbHRl",
        "cnMYIyABKAsyJS5QUk9UTy5TZXRQcmVkZWZpbmVkTG9nRmlsdGVyc1JlcXVl",
        "c3RIABIxCgxkZnVfaWRlbnRpdHkYKCABKAsyGS5QUk9UTy5EZnVJZGVudGl0",
        "eVJlcXVlc3RIABI4Cg5zdF9yZWFkX3BhcmFtcxgzIAEoCzIeLlBST1RPLlNU",
        "UmVhZFBhcmFtZXRlcnNSZXF1ZXN0SAASMwoNZmlsZV9kb3dubG9hZBhlIAEo",
        "CzIaLlBST1RPLkZpbGVEb3dubG9hZFJlcXVlc3RIABIvCgtmaWxlX3VwbG9h",
        "ZBhmIAEoCzIYLlBST1RPLkZpbGVVcGxvYWRSZXF1ZXN0SAASMQoJZmlsZV9s",
        "aXN0GGcgASgLMhwuUFJPVE8uRmlsZUxpc3RCeVR5cGVSZXF1ZXN0SAASNQoL",
        "ZmlsZV9kZWxldGUYaCABKAsyHi5QUk9UTy5GaWxlRGVsZXRlQnlUeXBlUmVx",
        "dWVzdEgAEkUKE3Byb2Nlc3NfbWVyZ2VkX2NlcnQYbiABKAsyJi5QUk9UTy5Q",
        "cm9jZXNzTWVyZ2VkQ2VydGlmaWNhdGVSZXF1ZXN0SAASOQoQZ2V0X2NlcnRp",
        "ZmljYXRlcxhvIAEoCzIdLlBST1RPLkdldENlcnRpZmljYXRlc1JlcXVlc3RI",
        "ABJDChVlbmFibGVfZXZlbnRzX3NlbmRpbmcYygEgASgLMiEuUFJPVE8uRW5h",
        "YmxlRXZlbnRzU2VuZGluZ1JlcXVlc3RIABJDChVjYW5jZWxfcGVyaW9kaWNf",
        "ZXZlbnQYywEgASgLMiEuUFJPVE8uQ2FuY2VsUGVyaW9kaWNFdmVudFJlcXVl",
        "c3RIABI1Cg5zZHBfc2V0X2NvbmZpZxjSASABKAsyGi5QUk9UTy5TZHBTZXRD",
        "b25maWdSZXF1ZXN0SAASNQoOc2RwX2dldF9jb25maWcY0wEgASgLMhouUFJP",
        "VE8uU2RwR2V0Q29uZmlnUmVxdWVzdEgAEkIKFWRlYnVnX21vZGVfZ2V0X3Nl",
        "Y3JldBjcASABKAsyIC5QUk9UTy5EZWJ1Z01vZGVHZXRTZWNyZXRSZXF1ZXN0",
        "SAASOwoRZGVidWdfbW9kZV9lbmFibGUY3QEgASgLMh0uUFJPVE8uRGVidWdN",
        "b2RlRW5hYmxlUmVxdWVzdEgAEj0KEmRlYnVnX21vZGVfZGlzYWJsZRjeASAB",
        "KAsyHi5QUk9UTy5EZWJ1Z01vZGVEaXNhYmxlUmVxdWVzdEgAQgkKB3JlcXVl",
        "c3Qi1AsKDFJvb3RSZXNwb25zZRISCgpyZXF1ZXN0X2lkGAEgASgNEiEKA2Fj",
        "axgCIAEoCzISLlBST1RPLkFDS1Jlc3BvbnNlSAASIwoEbmFjaxgDIAEoCzIT",
        "LlBST1RPLk5BQ0tSZXNwb25zZUgAEjgKD3Vua25vd25fcmVxdWVzdBgEIAEo",
        "CzIdLlBST1RPLlVua25vd25SZXF1ZXN0UmVzcG9uc2VIABIxCglnZXRfcGFy",
        "YW0YBSABKAsyHC5QUk9UTy5HZXRQYXJhbWV0ZXJzUmVzcG9uc2VIABIxCglz",
        "ZXRfcGFyYW0YBiABKAsyHC5QUk9UTy5TZXRQYXJhbWV0ZXJzUmVzcG9uc2VI",
        "ABI7ChFjZmdzZWNfYWN0aXZlX2tleRgIIAEoCzIeLlBST1RPLkNmZ1NlY0Fj",
        "dGl2ZUtleVJlc3BvbnNlSAASLgoKY2Znc2VjX2RtaxgJIAEoCzIYLlBST1RP",
        "LkNmZ1NlY0Rta1Jlc3BvbnNlSAASPQoSY2Znc2VjX2tleXNfc3RhdHVzGAog",
        "ASgLMh8uUFJPVE8uQ2ZnU2VjS2V5c1N0YXR1c1Jlc3BvbnNlSAASQwoVZ2V0",
        "X3NlY3VyaXR5X2ZlYXR1cmVzGB4gASgLMiIuUFJPVE8uR2V0U2VjdXJpdHlG",
        "ZWF0dXJlc1Jlc3BvbnNlSAASOgoLbG9nX2ZpbHRlcnMYISABKAsyIy5QUk9U",
        "Ty5QcmVkZWZpbmVkTG9nRmlsdGVyc1Jlc3BvbnNlSAASQQoPc2V0X2xvZ19m",
        "aWx0ZXJzGCMgASgLMiYuUFJPVE8uU2V0UHJlZGVmaW5lZExvZ0ZpbHRlcnNS",
        "ZXNwb25zZUgAEjIKDGRmdV9pZGVudGl0eRgoIAEoCzIaLlBST1RPLkRmdUlk",
        "ZW50aXR5UmVzcG9uc2VIABI5Cg5zdF9yZWFkX3BhcmFtcxgzIAEoCzIfLlBS",
        "T1RPLlNUUmVhZFBhcmFtZXRlcnNSZXNwb25zZUgAEjQKDWZpbGVfZG93bmxv",
        "YWQYZSABKAsyGy5QUk9UTy5GaWxlRG93bmxvYWRSZXNwb25zZUgAEjAKC2Zp",
        "bGVfdXBsb2FkGGYgASgLMhkuUFJPVE8uRmlsZVVwbG9hZFJlc3BvbnNlSAAS",
        "MgoJZmlsZV9saXN0GGcgASgLMh0uUFJPVE8uRmlsZUxpc3RCeVR5cGVSZXNw",
        "b25zZUgAEjYKC2ZpbGVfZGVsZXRlGGggASgLMh8uUFJPVE8uRmlsZURlbGV0",
        "ZUJ5VHlwZVJlc3BvbnNlSAASRgoTcHJvY2Vzc19tZXJnZWRfY2VydBhuIAEo",
        "CzInLlBST1RPLlByb2Nlc3NNZXJnZWRDZXJ0aWZpY2F0ZVJlc3BvbnNlSAAS",
        "OgoQZ2V0X2NlcnRpZmljYXRlcxhvIAEoCzIeLlBST1RPLkdldENlcnRpZmlj",
        "YXRlc1Jlc3BvbnNlSAASRAoVZW5hYmxlX2V2ZW50c19zZW5kaW5nGMoBIAEo",
        "CzIiLlBST1RPLkVuYWJsZUV2ZW50c1NlbmRpbmdSZXNwb25zZUgAEkQKFWNh",
        "bmNlbF9wZXJpb2RpY19ldmVudBjLASABKAsyIi5QUk9UTy5DYW5jZWxQZXJp",
        "b2RpY0V2ZW50UmVzcG9uc2VIABI2Cg5zZHBfZ2V0X2NvbmZpZxjTASABKAsy",
        "Gy5QUk9UTy5TZHBHZXRDb25maWdSZXNwb25zZUgAEkMKFWRlYnVnX21vZGVf",
        "Z2V0X3NlY3JldBjcASABKAsyIS5QUk9UTy5EZWJ1Z01vZGVHZXRTZWNyZXRS",
        "ZXNwb25zZUgAEjwKEWRlYnVnX21vZGVfZW5hYmxlGN0BIAEoCzIeLlBST1RP",
        "LkRlYnVnTW9kZUVuYWJsZVJlc3BvbnNlSAASPgoSZGVidWdfbW9kZV9kaXNh",
        "YmxlGN4BIAEoCzIfLlBST1RPLkRlYnVnTW9kZURpc2FibGVSZXNwb25zZUgA",
        "QgoKCHJlc3BvbnNlQh6qAhtUZWx0b25pa2EuVG1zLlByb3RvTWVzc2FnZXNi",
        "BnByb3RvMw=="));
      // FromGeneratedCode parses the bytes and resolves imports against the descriptors passed in.
      // The library checks those descriptors against the import list recorded in the bytes, so
      // their number and order must stay in step. The outer GeneratedClrTypeInfo describes the
      // file itself, and its two nulls mean no file-level enums and no extensions. Its nested
      // array holds one entry per top-level message, in declaration order: RootRequest, then
      // RootResponse. In each entry, property names are matched to fields by position: RootRequest
      // lists 41 names and RootResponse lists 26. The oneof name array is matched the same way.
      // The three trailing nulls mean no nested enums, no extensions and no nested message types.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData, new pbr::FileDescriptor[] { global::Jalterex.Brirenex.ProtoMessages.ConfigReflection.Descriptor, global::Jalterex.Brirenex.ProtoMessages.CommonReflection.Descriptor, global::Jalterex.Brirenex.ProtoMessages.FileTransferReflection.Descriptor, global::Jalterex.Brirenex.ProtoMessages.StatusTransferReflection.Descriptor, global::Jalterex.Brirenex.ProtoMessages.EventsManagerConfigReflection.Descriptor, global::Jalterex.Brirenex.ProtoMessages.SecurityReflection.Descriptor, global::Jalterex.Brirenex.ProtoMessages.DfuReflection.Descriptor, global::Jalterex.Brirenex.ProtoMessages.LogFiltersReflection.Descriptor, global::Jalterex.Brirenex.ProtoMessages.CertificateReflection.Descriptor, global::Jalterex.Brirenex.ProtoMessages.DebugReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.RootRequest), global::Jalterex.Brirenex.ProtoMessages.RootRequest.Parser, new[]{ "RequestId", "Connect", "Disconnect", "GetParams", "SetParams", "GetTable", "SaveParams", "LoadParams", "ResetParams", "SimPinEnter", "SimPinEnable", "SimPinChange", "SimChangeActive", "CfgsecSetKey", "CfgsecGetActiveKey", "CfgsecAuthorise", "CfgsecGetAuthStatus", "CfgsecGetDmk", "CfgsecGetKeysStatus", "CfgsecCheckKey", "GetSecurityFeatures", "SaveLogFilters", "ResetLogFilters", "GetAllLogFilters", "GetLogFilters", "SetLogFilters", "DfuIdentity", "StReadParams", "FileDownload", "FileUpload", "FileList", "FileDelete", "ProcessMergedCert", "GetCertificates", "EnableEventsSending", "CancelPeriodicEvent", "SdpSetConfig", "SdpGetConfig", "DebugModeGetSecret", "DebugModeEnable", "DebugModeDisable" }, new[]{ "Request" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.RootResponse), global::Jalterex.Brirenex.ProtoMessages.RootResponse.Parser, new[]{ "RequestId", "Ack", "Nack", "UnknownRequest", "GetParam", "SetParam", "CfgsecActiveKey", "CfgsecDmk", "CfgsecKeysStatus", "GetSecurityFeatures", "LogFilters", "SetLogFilters", "DfuIdentity", "StReadParams", "FileDownload", "FileUpload", "FileList", "FileDelete", "ProcessMergedCert", "GetCertificates", "EnableEventsSending", "CancelPeriodicEvent", "SdpGetConfig", "DebugModeGetSecret", "DebugModeEnable", "DebugModeDisable" }, new[]{ "Response" }, null, null, null)
          }));
    }
    #endregion

  }
}
#endregion Designer generated code
