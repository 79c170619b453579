/*
 * Declares small enums for scenario state, external MCU message source, 1-Wire device state,
 * record priority and modem sub-event type. Every enum starts at 0 and runs consecutively, and
 * OriginalName attributes carry the schema names used by protobuf reflection and JSON.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Jalterex.Brirenex.ProtoMessages {

  #region Enums

  /// <summary>
  /// Deactivated is 0, so a value left at its default reads as Deactivated.
  /// </summary>
  public enum CustomScenarioState {
    [pbr::OriginalName("Deactivated")] Deactivated = 0,
    [pbr::OriginalName("Activated")] Activated = 1,
  }

  /// <summary>
  /// External MCU message source enum
  /// </summary>
  public enum ExtMCUEventSource {
    /// <summary>
    /// Unk, 0, is what default(ExtMCUEventSource) yields, kept apart from the three named sources.
    /// </summary>
    [pbr::OriginalName("UNK")] Unk = 0,
    [pbr::OriginalName("REQUEST")] Request = 1,
    [pbr::OriginalName("RESPONSE")] Response = 2,
    [pbr::OriginalName("EVENT")] Event = 3,
  }

  /// <summary>
  /// 1-Wire device state enum
  /// </summary>
  public enum OneWireDeviceState {
    [pbr::OriginalName("DISCONNECTED")] Disconnected = 0,
    [pbr::OriginalName("CONNECTED")] Connected = 1,
  }

  /// <summary>
  /// Record priority enum
  /// </summary>
  public enum RecordPriority {
    /// <summary>
    /// Priority rises with the number (None 0, Low 1, High 2), so numeric comparison orders them.
    /// </summary>
    [pbr::OriginalName("None")] None = 0,
    [pbr::OriginalName("Low")] Low = 1,
    [pbr::OriginalName("High")] High = 2,
  }

  /// <summary>
  /// Modem event sub event type enum
  /// </summary>
  public enum ModemSubeventType {
    [pbr::OriginalName("INITIALIZED")] Initialized = 0,
    [pbr::OriginalName("GPRS_CHANGE")] GprsChange = 1,
  }

  #endregion

}

#endregion Designer generated code
