/*
 * Declares an error category enum and two code enums, one for CME errors and one for log filter
 * errors. The category names EcatCme and EcatLogFilter match these code enums, though nothing in
 * this file links them. EcatSuccess is 0, so default(ErrorCategory) reads as success. OriginalName
 * attributes give the schema names used by protobuf reflection and JSON.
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
  /// BRIRENEX error category
  /// </summary>
  public enum ErrorCategory {
    [pbr::OriginalName("ECAT_SUCCESS")] EcatSuccess = 0,
    [pbr::OriginalName("ECAT_GENERIC")] EcatGeneric = 1,
    [pbr::OriginalName("ECAT_FS")] EcatFs = 2,
    [pbr::OriginalName("ECAT_SQLITE")] EcatSqlite = 3,
    [pbr::OriginalName("ECAT_CME")] EcatCme = 4,
    [pbr::OriginalName("ECAT_VENDOR_SPECIFIC")] EcatVendorSpecific = 5,
    [pbr::OriginalName("ECAT_LOG_FILTER")] EcatLogFilter = 6,
  }

  /// <summary>
  /// BRIRENEX CME codes
  /// </summary>
  public enum ECAT_CME_Error {
    /// <summary>
    /// PhoneFailure is 0, so default(ECAT_CME_Error) is a failure code, and no member of this enum
    /// means success.
    /// </summary>
    [pbr::OriginalName("PHONE_FAILURE")] PhoneFailure = 0,
    [pbr::OriginalName("NO_CONNECTION_TO_PHONE")] NoConnectionToPhone = 1,
    [pbr::OriginalName("PHONE_ADAPTOR_LINK_RESERVED")] PhoneAdaptorLinkReserved = 2,
    [pbr::OriginalName("OPERATION_NOT_ALLOWED")] OperationNotAllowed = 3,
    [pbr::OriginalName("OPERATION_NOT_SUPPORTED")] OperationNotSupported = 4,
    [pbr::OriginalName("PH_SIM_PIN_REQUIRED")] PhSimPinRequired = 5,
    [pbr::OriginalName("PH_FSIM_PIN_REQUIRED")] PhFsimPinRequired = 6,
    [pbr::OriginalName("PH_FSIM_PUK_REQUIRED")] PhFsimPukRequired = 7,
    /// <summary>
    /// Numbering skips values: 8–9, 19, 28–29, 33–39 and 51–99 have no member. Casting 19, for
    /// example, yields an unnamed value whose ToString prints 19, so a code cannot be treated as an
    /// index into a dense range.
    /// </summary>
    [pbr::OriginalName("SIM_NOT_INSERTED")] SimNotInserted = 10,
    [pbr::OriginalName("SIM_PIN_REQUIRED")] SimPinRequired = 11,
    [pbr::OriginalName("SIM_PUK_REQUIRED")] SimPukRequired = 12,
    [pbr::OriginalName("SIM_FAILURE")] SimFailure = 13,
    [pbr::OriginalName("SIM_BUSY")] SimBusy = 14,
    [pbr::OriginalName("SIM_WRONG")] SimWrong = 15,
    [pbr::OriginalName("INCORRECT_PASSWORD")] IncorrectPassword = 16,
    [pbr::OriginalName("SIM_PIN2_REQUIRED")] SimPin2Required = 17,
    [pbr::OriginalName("SIM_PUK2_REQUIRED")] SimPuk2Required = 18,
    [pbr::OriginalName("MEMORY_FULL")] MemoryFull = 20,
    [pbr::OriginalName("INVALID_INDEX")] InvalidIndex = 21,
    [pbr::OriginalName("NOT_FOUND")] NotFound = 22,
    [pbr::OriginalName("MEMORY_FAILURE")] MemoryFailure = 23,
    [pbr::OriginalName("TEXT_STRING_TOO_LONG")] TextStringTooLong = 24,
    [pbr::OriginalName("INVALID_CHARACTERS_IN_TEXT_STRING")] InvalidCharactersInTextString = 25,
    [pbr::OriginalName("DIAL_STRING_TOO_LONG")] DialStringTooLong = 26,
    [pbr::OriginalName("INVALID_CHARACTERS_IN_DIAL_STRING")] InvalidCharactersInDialString = 27,
    [pbr::OriginalName("NO_NETWORK_SERVICE")] NoNetworkService = 30,
    [pbr::OriginalName("NETWORK_TIMEOUT")] NetworkTimeout = 31,
    [pbr::OriginalName("NETWORK_NOT_ALLOWED_EMERGENCY_CALLS_ONLY")] NetworkNotAllowedEmergencyCallsOnly = 32,
    [pbr::OriginalName("NETWORK_PERSONALIZATION_PIN_REQUIRED")] NetworkPersonalizationPinRequired = 40,
    [pbr::OriginalName("NETWORK_PERSONALIZATION_PUK_REQUIRED")] NetworkPersonalizationPukRequired = 41,
    [pbr::OriginalName("NETWORK_SUBSET_PERSONALIZATION_PIN_REQUIRED")] NetworkSubsetPersonalizationPinRequired = 42,
    [pbr::OriginalName("NETWORK_SUBSET_PERSONALIZATION_PUK_REQUIRED")] NetworkSubsetPersonalizationPukRequired = 43,
    [pbr::OriginalName("SERVICE_PROVIDER_PERSONALIZATION_PIN_REQUIRED")] ServiceProviderPersonalizationPinRequired = 44,
    [pbr::OriginalName("SERVICE_PROVIDER_PERSONALIZATION_PUK_REQUIRED")] ServiceProviderPersonalizationPukRequired = 45,
    [pbr::OriginalName("CORPORATE_PERSONALIZATION_PIN_REQUIRED")] CorporatePersonalizationPinRequired = 46,
    [pbr::OriginalName("CORPORATE_PERSONALIZATION_PUK_REQUIRED")] CorporatePersonalizationPukRequired = 47,
    [pbr::OriginalName("HIDDEN_KEY_REQUIRED")] HiddenKeyRequired = 48,
    [pbr::OriginalName("EAP_METHOD_NOT_SUPPORTED")] EapMethodNotSupported = 49,
    [pbr::OriginalName("INCORRECT_PARAMETERS")] IncorrectParameters = 50,
    /// <summary>
    /// Unknown sits at 100, well past the contiguous block that ends at 50, so range checks on
    /// these codes must allow for it.
    /// </summary>
    [pbr::OriginalName("UNKNOWN")] Unknown = 100,
  }

  /// <summary>
  /// BRIRENEX log filter codes
  /// </summary>
  public enum ECAT_LOG_FILTER_Error {
    /// <summary>
    /// FilterDoesNotExist is 0, so default(ECAT_LOG_FILTER_Error) reads as that error rather than
    /// as no error.
    /// </summary>
    [pbr::OriginalName("FILTER_DOES_NOT_EXIST")] FilterDoesNotExist = 0,
    [pbr::OriginalName("FILTER_MODULES_NOT_ENABLED")] FilterModulesNotEnabled = 1,
    [pbr::OriginalName("FILTER_PARTIALLY_ENABLED")] FilterPartiallyEnabled = 2,
  }

  #endregion

}

#endregion Designer generated code
