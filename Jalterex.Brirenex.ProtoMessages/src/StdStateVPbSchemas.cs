/*
 * Declares enums for MCU type, security feature type and parameter group. Each is numbered densely
 * from 0, with schema names held in OriginalName attributes for protobuf reflection and JSON.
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
  /// MCU type enum
  /// </summary>
  public enum MCUType {
    /// <summary>
    /// McuMain is 0 and default(MCUType), with Ble at 1 and Can at 2. DfuIdentityImgType numbers
    /// the same BLE and CAN targets 2 and 3 within a family, so values cannot be cast from one enum
    /// to the other.
    /// </summary>
    [pbr::OriginalName("MCU_MAIN")] McuMain = 0,
    [pbr::OriginalName("MCU_BLE")] McuBle = 1,
    [pbr::OriginalName("MCU_CAN")] McuCan = 2,
  }

  /// <summary>
  /// Security feature types
  /// </summary>
  public enum SecurityFeatureType {
    /// <summary>
    /// Five features run from 0 to 4, all named for the main MCU; MainMcuSecureBoot is the zero
    /// value.
    /// </summary>
    [pbr::OriginalName("MAIN_MCU_SECURE_BOOT")] MainMcuSecureBoot = 0,
    [pbr::OriginalName("MAIN_MCU_ANTI_CLONE")] MainMcuAntiClone = 1,
    [pbr::OriginalName("MAIN_MCU_TOOL_AUTH")] MainMcuToolAuth = 2,
    [pbr::OriginalName("MAIN_MCU_ANTI_ROLLBACK")] MainMcuAntiRollback = 3,
    [pbr::OriginalName("MAIN_MCU_JTAG_DISABLE")] MainMcuJtagDisable = 4,
  }

  /// <summary>
  /// Parameter groups
  /// </summary>
  public enum STParameterGroup {
    /// <summary>
    /// StgroupNotSpecified holds 0, so a group left at its default reads as unspecified rather than
    /// as a real group.
    /// </summary>
    [pbr::OriginalName("STGROUP_NOT_SPECIFIED")] StgroupNotSpecified = 0,
    [pbr::OriginalName("STGROUP_DEVICE_INFO")] StgroupDeviceInfo = 1,
    [pbr::OriginalName("STGROUP_GNSS")] StgroupGnss = 2,
    [pbr::OriginalName("STGROUP_MODEM")] StgroupModem = 3,
    [pbr::OriginalName("STGROUP_IO_ELEMENTS")] StgroupIoElements = 4,
    [pbr::OriginalName("STGROUP_BLE")] StgroupBle = 5,
  }

  #endregion
}

#endregion Designer generated code
