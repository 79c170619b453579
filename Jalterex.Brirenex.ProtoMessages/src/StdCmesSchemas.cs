/*
 * Declares enums for file status, file type, DFU image identity and channel number. Each member's
 * OriginalName attribute keeps the schema spelling, which protobuf reflection and JSON text use.
 * Renaming a C# member therefore leaves the wire and JSON forms unchanged, but editing an
 * attribute or a number changes them. The enums hold no state and need no call order.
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
  /// File system status enum
  /// </summary>
  public enum FileStatus {
    /// <summary>
    /// StatusOk is 0, so default(FileStatus) reads as StatusOk; every other member is non-zero.
    /// </summary>
    [pbr::OriginalName("STATUS_OK")] StatusOk = 0,
    [pbr::OriginalName("STATUS_RESEND")] StatusResend = 1,
    [pbr::OriginalName("STATUS_FILE_EXISTS")] StatusFileExists = 2,
    [pbr::OriginalName("STATUS_FILE_NOT_FOUND")] StatusFileNotFound = 3,
    [pbr::OriginalName("STATUS_OUT_OF_MEMORY")] StatusOutOfMemory = 4,
    [pbr::OriginalName("STATUS_CRC_MISMATCH")] StatusCrcMismatch = 5,
    [pbr::OriginalName("STATUS_ERROR")] StatusError = 6,
    [pbr::OriginalName("STATUS_DTB_MISMATCH")] StatusDtbMismatch = 7,
  }

  /// <summary>
  /// File types
  /// </summary>
  public enum FileType {
    /// <summary>
    /// Members run densely from 0 to 12; FwImage is the zero value and thus default(FileType).
    /// </summary>
    [pbr::OriginalName("FILETYPE_FW_IMAGE")] FwImage = 0,
    [pbr::OriginalName("FILETYPE_BY_PATH")] ByPath = 1,
    [pbr::OriginalName("FILETYPE_LOG_FILES")] LogFiles = 2,
    [pbr::OriginalName("FILETYPE_MODEM_FW")] ModemFw = 3,
    [pbr::OriginalName("FILETYPE_FW_DTB")] FwDtb = 4,
    [pbr::OriginalName("FILETYPE_IBEACON_LIST")] IbeaconList = 5,
    [pbr::OriginalName("FILETYPE_IBUTTON_LIST")] IbuttonList = 6,
    [pbr::OriginalName("FILETYPE_CERTIFICATE")] Certificate = 7,
    [pbr::OriginalName("FILETYPE_EXCEPTION")] Exception = 8,
    [pbr::OriginalName("FILETYPE_OEM")] Oem = 9,
    [pbr::OriginalName("FILETYPE_GEOFENCE_CSV")] GeofenceCsv = 10,
    [pbr::OriginalName("FILETYPE_APN_DB")] ApnDb = 11,
    [pbr::OriginalName("FILETYPE_FTMFC")] Ftmfc = 12,
  }

  /// <summary>
  /// File identity types for DFU
  /// </summary>
  public enum DfuIdentityImgType {
    /// <summary>
    /// Values are spaced in hundreds: the hundreds digit picks the image family and the remainder
    /// picks the target. So 302 is family 300 (ExtFw) with target 2 (BleMcu), and each x00 member
    /// is that family's Any. ImageTypeAny, 0, belongs to no family.
    /// </summary>
    [pbr::OriginalName("ImageTypeAny")] ImageTypeAny = 0,
    [pbr::OriginalName("ImageTypeMainFwAny")] ImageTypeMainFwAny = 100,
    [pbr::OriginalName("ImageTypeMainFwHostMcu")] ImageTypeMainFwHostMcu = 101,
    /// <summary>
    /// The C# names lower-case DTB into forms like Dtbany, while OriginalName keeps ImageTypeDTBAny
    /// for reflection and JSON.
    /// </summary>
    [pbr::OriginalName("ImageTypeDTBAny")] ImageTypeDtbany = 200,
    [pbr::OriginalName("ImageTypeDTBHostMcu")] ImageTypeDtbhostMcu = 201,
    [pbr::OriginalName("ImageTypeDTBBleMcu")] ImageTypeDtbbleMcu = 202,
    [pbr::OriginalName("ImageTypeDTBCanMcu")] ImageTypeDtbcanMcu = 203,
    [pbr::OriginalName("ImageTypeExtFwAny")] ImageTypeExtFwAny = 300,
    /// <summary>
    /// There is no 301 value, so the external firmware family has no host MCU target.
    /// </summary>
    [pbr::OriginalName("ImageTypeExtFwBleMcu")] ImageTypeExtFwBleMcu = 302,
    [pbr::OriginalName("ImageTypeExtFwCanMcu")] ImageTypeExtFwCanMcu = 303,
  }

  /// <summary>
  /// Channel types
  /// </summary>
  public enum BRIRENEXChannel {
    [pbr::OriginalName("LOG")] Log = 0,
    [pbr::OriginalName("CMD")] Cmd = 1,
    [pbr::OriginalName("PB_CMD")] PbCmd = 2,
    [pbr::OriginalName("PB_FILE_TRANSFER")] PbFileTransfer = 3,
    [pbr::OriginalName("GNSS_CMD")] GnssCmd = 4,
    [pbr::OriginalName("PB_FACTORY_CMD")] PbFactoryCmd = 5,
    [pbr::OriginalName("PB_EVENTS")] PbEvents = 6,
    /// <summary>
    /// Channel numbers are sparse: 0–6, 32 and 100–102. Casting any other int gives an unnamed
    /// value that Enum.IsDefined rejects.
    /// </summary>
    [pbr::OriginalName("BRIRENEX32_CHN")] Brirenex32Chn = 32,
    [pbr::OriginalName("MODEM_DIRECT_MODE")] ModemDirectMode = 100,
    [pbr::OriginalName("HW_CTRL")] HwCtrl = 101,
    [pbr::OriginalName("TRIP_SIMULATOR")] TripSimulator = 102,
  }

  #endregion
}

#endregion Designer generated code
