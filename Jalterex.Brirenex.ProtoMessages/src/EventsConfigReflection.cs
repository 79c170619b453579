#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Jalterex.Brirenex.ProtoMessages
{

    /// <summary>Holder for reflection information generated from events_config.proto</summary>
    public static class EventsConfigReflection
    {

        #region Descriptor

        /// <summary>gets the compiled proto descriptor for this file.</summary>
        public static pbr::FileDescriptor Descriptor
        {
            // The static constructor runs before this getter can execute, so the returned field is
            // already set. If that constructor threw, this access throws
            // TypeInitializationException rather than returning null.
            get { return descriptor; }
        }
        /// <summary>
        /// Written only by the static constructor in this class; it is not readonly, but nothing
        /// shown here reassigns it.
        /// </summary>
        private static pbr::FileDescriptor descriptor;

        /// <summary>
        /// The CLR runs this once per application domain, thread-safely, before the first access to
        /// any static member. Because it touches CommonReflection.Descriptor, that class's own
        /// static initialization happens first. An exception here leaves the type unusable for the
        /// rest of the process, and every later use rethrows TypeInitializationException.
        /// </summary>
        static EventsConfigReflection()
        {
            // The chunks only make sense together: they are joined in array order and decoded as
            // one base64 string. Reordering, dropping or editing a chunk yields different bytes or
            // invalid base64. Convert.FromBase64String throws FormatException on malformed input,
            // which would surface as the type initialization failure described above. The content
            // must stay in step with the message classes listed below.
            string[] concatenatedData = {
  "ChNldmVudHNfY29uZmlnLnByb3RvEgVQUk9UTxoMY29tbW9uLnByb3RvIiwK",
  "EFRlbXBlcmF0dXJlRXZlbnQSGAoQdGVtcGVyYXR1cmVfQ3gxMBgBIAEoBSIk",
  "Cg1UaW1lU3luY0V2ZW50EhMKC3N5bmNfdGltZV9zGAEgASgEIjYKFlRldHJh",
  "RmlsZVRyYW5zZmVyRXZlbnQSHAoUZmlsZV90cmFuc2Zlcl9zdGF0dXMYASAB",
  "KAUiKAoQVGV0cmFQaW5nZXJFdmVudBIUCgxwaW5nZXJfdG1vX3MYASABKA0i",
  "EAoOQXZsU2VuZGVyRXZlbnQiQQoKU2xlZXBFdmVudBITCgtzbGVlcF90bW9f",
  "cxgBIAEoDRIeChZzbGVlcF90bW9fY29uZmlndXJlZF9zGAIgASgNIjIKCFNt",
  "c0V2ZW50Eg8KB3Ntc19tc2cYASABKAkSFQoNc2VuZGVyX3RlbF9uchgCIAEo",
  "CSIYChZEZXZpY2VJbml0aWFsaXplZEV2ZW50ImIKCk1vZGVtRXZlbnQSKgoI",
  "c3ViZXZ0X3QYASABKA4yGC5QUk9UTy5Nb2RlbVN1YmV2ZW50VHlwZRITCgtp",
  "bml0X3N0YXR1cxgCIAEoCBITCgtncHJzX3N0YXR1cxgDIAEoCCJCChJNb2Rl",
  "bUZ3VXBkYXRlRXZlbnQSEwoLcHJvZ3Jlc3NfcGMYASABKA0SFwoPdXBkYXRl",
  "X2ZpbmlzaGVkGAIgASgIImAKDE9uZVdpcmVFdmVudBITCgtmYW1pbHlfY29k",
  "ZRgBIAEoDRIRCglkZXZpY2VfaWQYAiABKAQSKAoFc3RhdGUYAyABKA4yGS5Q",
  "Uk9UTy5PbmVXaXJlRGV2aWNlU3RhdGUikAEKCVJlY29yZFBWVBIQCghsYXRp",
  "dHVkZRgBIAEoERIRCglsb25naXR1ZGUYAiABKBESEgoKYWx0aXR1ZGVfbRgD",
  "IAEoERIOCgZnc19rbWgYBCABKA0SDgoGY291cnNlGAUgASgREhEKCXRpbWVz",
  "dGFtcBgGIAEoBBIXCg9zYXRlbGxpdGVfY291bnQYByABKA0inQEKCFJlY29y",
  "ZElPEgsKA2F2bBgBIAEoDRISCghib29sX3ZhbBgCIAEoCEgAEhIKCHVpbnRf",
  "dmFsGAMgASgESAASEQoHaW50X3ZhbBgEIAEoEkgAEhQKCmRvdWJsZV92YWwY",
  "BSABKAFIABIUCgpzdHJpbmdfdmFsGAYgASgJSAASFAoKYnVmZmVyX3ZhbBgH",
  "IAEoDEgAQgcKBXZhbHVlIoUBChVSZWNvcmRHZW5lcmF0aW9uRXZlbnQSHQoD",
  "cHZ0GAEgASgLMhAuUFJPVE8uUmVjb3JkUFZUEiMKBHByaW8YAiABKA4yFS5Q",
  "Uk9UTy5SZWNvcmRQcmlvcml0eRILCgNhdmwYAyABKA0SGwoCaW8YBCADKAsy",
  "Dy5QUk9UTy5SZWNvcmRJTyImCgxHTlNTRml4RXZlbnQSFgoOZ25zc19maXhf",
  "c3RhdGUYASABKAgiUQoNRE5TQ2FjaGVFdmVudBISCgp3YXNfY2FjaGVkGAEg",
  "ASgIEhAKCGhvc3RuYW1lGAIgASgJEgoKAmlwGAMgAygJEg4KBnR0bF9tcxgE",
  "IAEoBCI+ChJDcml0aWNhbFNsZWVwRXZlbnQSKAoFbGV2ZWwYASABKA4yGS5Q",
  "Uk9UTy5Dcml0aWNhbFNsZWVwTGV2ZWwiagoWRXh0TUNVUGFzc3Rocm91Z2hF",
  "dmVudBIoCgZzb3VyY2UYASABKA4yGC5QUk9UTy5FeHRNQ1VFdmVudFNvdXJj",
  "ZRIPCgdleHRfbWN1GAIgASgNEhUKDWNvZGVkX21lc3NhZ2UYAyABKAwi2gIK",
  "EE1DVUZ3VXBkYXRlRXZlbnQSEwoLcHJvZ3Jlc3NfcGMYASABKA0SNgoGc3Rh",
  "dHVzGAIgASgOMiYuUFJPVE8uTUNVRndVcGRhdGVFdmVudC5Gd1VwZGF0ZVN0",
  "YXR1cxIgCghtY3VfdHlwZRgDIAEoDjIOLlBST1RPLk1DVVR5cGUSNQoKaW1h",
  "Z2VfdHlwZRgEIAEoDjIhLlBST1RPLk1DVUZ3VXBkYXRlRXZlbnQuSW1hZ2VU",
  "eXBlInwKDkZ3VXBkYXRlU3RhdHVzEhIKDlNUQVRVU19VTktOT1dOEAASFgoS",
  "U1RBVFVTX0RPV05MT0FESU5HEAESFwoTU1RBVFVTX1RSQU5TRkVSUklORxAC",
  "EhIKDlNUQVRVU19TVUNDRVNTEAMSEQoNU1RBVFVTX0ZBSUxFRBAEIiIKCUlt",
  "YWdlVHlwZRIMCghGSVJNV0FSRRAAEgcKA0RUQhABIjQKEVNkcFNldENvbmZp",
  "Z0V2ZW50Eg8KB3N1Y2Nlc3MYASABKAgSDgoGcmVzdWx0GAIgASgFIlUKE0N1",
  "c3RvbVNjZW5hcmlvRXZlbnQSKQoFc3RhdGUYASABKA4yGi5QUk9UTy5DdXN0",
  "b21TY2VuYXJpb1N0YXRlEhMKC3NjZW5hcmlvX2lkGAIgASgNIoMLChVUYXNr",
  "VmVyaWZpY2F0aW9uRXZlbnQSSAoRdmVyaWZpY2F0aW9uX3R5cGUYASABKA4y",
  "LS5QUk9UTy5UYXNrVmVyaWZpY2F0aW9uRXZlbnQuVmVyaWZpY2F0aW9uVHlw",
  "ZRI8CgtzdGF0dXNfY29kZRgCIAEoDjInLlBST1RPLlRhc2tWZXJpZmljYXRp",
  "b25FdmVudC5TdGF0dXNDb2RlEhUKDWVycm9yX21lc3NhZ2UYAyABKAkiTAoQ",
  "VmVyaWZpY2F0aW9uVHlwZRIQCgxUWVBFX1VOS05PV04QABIMCghUWVBFX0RG",
  "VRABEhgKFFRZUEVfQ0FOX0FEQVBURVJfREZVEAIi/AgKClN0YXR1c0NvZGUS",
  "EgoOU1RBVFVTX1NVQ0NFU1MQABIWChJTVEFUVVNfSU5fUFJPR1JFU1MQARIm",
  "CiFTVEFUVVNfREZVX0VSUl9CQUNLRU5EX05PVF9JTklURUQQgAISJgohU1RB",
  "VFVTX0RGVV9FUlJfV1JJVEVfU1RBUlRfRkFJTEVEEIECEiAKG1NUQVRVU19E",
  "RlVfRVJSX1dSSVRFX0ZBSUxFRBCCAhIjCh5TVEFUVVNfREZVX0VSUl9EUklW",
  "RV9OT1RfUkVBRFkQgwISHwoaU1RBVFVTX0RGVV9FUlJfTk9fREZVX1BBVEgQ",
  "hAISJAofU1RBVFVTX0RGVV9FUlJfTk9UX0VOT1VHSF9TUEFDRRCFAhIfChpT",
  "VEFUVVNfREZVX0VSUl9JTUdfSU5WQUxJRBCGAhIhChxTVEFUVVNfREZVX0VS",
  "Ul9SRUJPT1RfRkFJTEVEEIcCEh8KGlNUQVRVU19ERlVfRVJSX0lNR19UT09f",
  "QklHEIgCEiUKIFNUQVRVU19ERlVfRVJSX0lNR19DUkVBVEVfRkFJTEVEEIkC",
  "EiYKIVNUQVRVU19ERlVfRVJSX0lNR19QUkVQQVJFX0ZBSUxFRBCKAhInCiJT",
  "VEFUVVNfREZVX0VSUl9NRVRBX0ZJTEVfT1BFTl9GQUlMEIsCEiYKIVNUQVRV",
  "U19ERlVfRVJSX01FVEFJTkZfQ1JDX0ZBSUxFRBCMAhIrCiZTVEFUVVNfREZV",
  "X0VSUl9NRVRBSU5GX0pTT05fQ1JDX0ZBSUxFRBCNAhInCiJTVEFUVVNfREZV",
  "X0VSUl9NRVRBX0lNR19DUkNfRkFJTEVEEI4CEiMKHlNUQVRVU19ERlVfRVJS",
  "X1RCTF9DT01NX0ZBSUxFRBCPAhImCiFTVEFUVVNfREZVX0VSUl9JTUFHRV9J",
  "TkNPTVBBVElCTEUQkAISJgohU1RBVFVTX0RGVV9FUlJfQkxPQ0tFRF9CWV9C",
  "QUNLRU5EEJECEicKIlNUQVRVU19ERlVfRVJSX0VYVE1DVV9FX0FDQ19GQUlM",
  "RUQQkgISKQokU1RBVFVTX0RGVV9FUlJfQkFDS0VORF9GSU5JU0hfRkFJTEVE",
  "EJMCEiEKHFNUQVRVU19ERlVfRVJSX0ZJTklTSF9GQUlMRUQQlAISKQokU1RB",
  "VFVTX0RGVV9FUlJfQkFDS0VORF9TRUxFQ1RfRkFJTEVEEJUCEiQKH1NUQVRV",
  "U19ERlVfRVJSX0VERlVfRVhFQ19GQUlMRUQQlgISKAojU1RBVFVTX0RGVV9F",
  "UlJfTk9UX1NVUFBPUlRFRF9CWV9QQ0IQlwISJAofU1RBVFVTX0RGVV9FUlJf",
  "SU5DT01QQVRJQkxFX0RUQhCYAhImCiFTVEFUVVNfREZVX0VSUl9JTkNPTVBB",
  "VElCTEVfQk9BUkQQmQISKQokU1RBVFVTX0RGVV9FUlJfRURGVV9FWEVDX1dJ",
  "VEhfRVJST1JTEJoCEikKJFNUQVRVU19ERlVfRVJSX01VTFRJX1NURVBfREZV",
  "X0ZBSUxFRBCbAio1ChFNb2RlbVN1YmV2ZW50VHlwZRIPCgtJTklUSUFMSVpF",
  "RBAAEg8KC0dQUlNfQ0hBTkdFEAEqNQoST25lV2lyZURldmljZVN0YXRlEhAK",
  "DERJU0NPTk5FQ1RFRBAAEg0KCUNPTk5FQ1RFRBABKi0KDlJlY29yZFByaW9y",
  "aXR5EggKBE5vbmUQABIHCgNMb3cQARIICgRIaWdoEAIqQQoSQ3JpdGljYWxT",
  "bGVlcExldmVsEgkKBUFXQUtFEAASCQoFTU9ERU0QARIMCghSRUNfU1RPUhAC",
  "EgcKA0FMTBADKkIKEUV4dE1DVUV2ZW50U291cmNlEgcKA1VOSxAAEgsKB1JF",
  "UVVFU1QQARIMCghSRVNQT05TRRACEgkKBUVWRU5UEAMqNQoTQ3VzdG9tU2Nl",
  "bmFyaW9TdGF0ZRIPCgtEZWFjdGl2YXRlZBAAEg0KCUFjdGl2YXRlZBABQh6q",
  "AhtUZWx0b25pa2EuVG1zLlByb3RvTWVzc2FnZXNiBnByb3RvMw=="
        };
            descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(string.Concat(concatenatedData)),
                new pbr::FileDescriptor[] { global::Jalterex.Brirenex.ProtoMessages.CommonReflection.Descriptor, },
                new pbr::GeneratedClrTypeInfo(new[] { typeof(global::Jalterex.Brirenex.ProtoMessages.ModemSubeventType), typeof(global::Jalterex.Brirenex.ProtoMessages.OneWireDeviceState), typeof(global::Jalterex.Brirenex.ProtoMessages.RecordPriority), typeof(global::Jalterex.Brirenex.ProtoMessages.CriticalSleepLevel), typeof(global::Jalterex.Brirenex.ProtoMessages.ExtMCUEventSource), typeof(global::Jalterex.Brirenex.ProtoMessages.CustomScenarioState), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.TemperatureEvent), global::Jalterex.Brirenex.ProtoMessages.TemperatureEvent.Parser, new[]{ "TemperatureCx10" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.TimeSyncEvent), global::Jalterex.Brirenex.ProtoMessages.TimeSyncEvent.Parser, new[]{ "SyncTimeS" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.TetraFileTransferEvent), global::Jalterex.Brirenex.ProtoMessages.TetraFileTransferEvent.Parser, new[]{ "FileTransferStatus" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.TetraPingerEvent), global::Jalterex.Brirenex.ProtoMessages.TetraPingerEvent.Parser, new[]{ "PingerTmoS" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.AvlSenderEvent), global::Jalterex.Brirenex.ProtoMessages.AvlSenderEvent.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.SleepEvent), global::Jalterex.Brirenex.ProtoMessages.SleepEvent.Parser, new[]{ "SleepTmoS", "SleepTmoConfiguredS" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.SmsEvent), global::Jalterex.Brirenex.ProtoMessages.SmsEvent.Parser, new[]{ "SmsMsg", "SenderTelNr" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.DeviceInitializedEvent), global::Jalterex.Brirenex.ProtoMessages.DeviceInitializedEvent.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.ModemEvent), global::Jalterex.Brirenex.ProtoMessages.ModemEvent.Parser, new[]{ "SubevtT", "InitStatus", "GprsStatus" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.ModemFwUpdateEvent), global::Jalterex.Brirenex.ProtoMessages.ModemFwUpdateEvent.Parser, new[]{ "ProgressPc", "UpdateFinished" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.OneWireEvent), global::Jalterex.Brirenex.ProtoMessages.OneWireEvent.Parser, new[]{ "FamilyCode", "DeviceId", "State" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.RecordPVT), global::Jalterex.Brirenex.ProtoMessages.RecordPVT.Parser, new[]{ "Latitude", "Longitude", "AltitudeM", "GsKmh", "Course", "Timestamp", "SatelliteCount" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.RecordIO), global::Jalterex.Brirenex.ProtoMessages.RecordIO.Parser, new[]{ "Avl", "BoolVal", "UintVal", "IntVal", "DoubleVal", "StringVal", "BufferVal" }, new[]{ "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.RecordGenerationEvent), global::Jalterex.Brirenex.ProtoMessages.RecordGenerationEvent.Parser, new[]{ "Pvt", "Prio", "Avl", "Io" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.GNSSFixEvent), global::Jalterex.Brirenex.ProtoMessages.GNSSFixEvent.Parser, new[]{ "GnssFixState" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.DNSCacheEvent), global::Jalterex.Brirenex.ProtoMessages.DNSCacheEvent.Parser, new[]{ "WasCached", "Hostname", "Ip", "TtlMs" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.CriticalSleepEvent), global::Jalterex.Brirenex.ProtoMessages.CriticalSleepEvent.Parser, new[]{ "Level" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.ExtMCUPassthroughEvent), global::Jalterex.Brirenex.ProtoMessages.ExtMCUPassthroughEvent.Parser, new[]{ "Source", "ExtMcu", "CodedMessage" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.MCUFwUpdateEvent), global::Jalterex.Brirenex.ProtoMessages.MCUFwUpdateEvent.Parser, new[]{ "ProgressPc", "Status", "McuType", "ImageType" }, null, new[]{ typeof(global::Jalterex.Brirenex.ProtoMessages.MCUFwUpdateEvent.Types.FwUpdateStatus), typeof(global::Jalterex.Brirenex.ProtoMessages.MCUFwUpdateEvent.Types.ImageType) }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.SdpSetConfigEvent), global::Jalterex.Brirenex.ProtoMessages.SdpSetConfigEvent.Parser, new[]{ "Success", "Result" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.CustomScenarioEvent), global::Jalterex.Brirenex.ProtoMessages.CustomScenarioEvent.Parser, new[]{ "State", "ScenarioId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Jalterex.Brirenex.ProtoMessages.TaskVerificationEvent), global::Jalterex.Brirenex.ProtoMessages.TaskVerificationEvent.Parser, new[]{ "VerificationType", "StatusCode", "ErrorMessage" }, null, new[]{ typeof(global::Jalterex.Brirenex.ProtoMessages.TaskVerificationEvent.Types.VerificationType), typeof(global::Jalterex.Brirenex.ProtoMessages.TaskVerificationEvent.Types.StatusCode) }, null, null)
                                                   }));
        }
        #endregion

    }
}

#endregion Designer generated code
