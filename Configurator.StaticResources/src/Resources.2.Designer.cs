namespace Configurator.StaticResources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid memory location..
        /// </summary>
        public static string EcatCme_InvalidIndex {
            get {
                return ResourceManager.GetString("EcatCme_InvalidIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory failure..
        /// </summary>
        public static string EcatCme_MemoryFailure {
            get {
                return ResourceManager.GetString("EcatCme_MemoryFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory full..
        /// </summary>
        public static string EcatCme_MemoryFull {
            get {
                return ResourceManager.GetString("EcatCme_MemoryFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network not allowed, emergency calls only..
        /// </summary>
        public static string EcatCme_NetworkNotAllowedEmergencyCallsOnly {
            get {
                return ResourceManager.GetString("EcatCme_NetworkNotAllowedEmergencyCallsOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network personalization PIN required..
        /// </summary>
        public static string EcatCme_NetworkPersonalizationPinRequired {
            get {
                return ResourceManager.GetString("EcatCme_NetworkPersonalizationPinRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network personalization PUK required..
        /// </summary>
        public static string EcatCme_NetworkPersonalizationPukRequired {
            get {
                return ResourceManager.GetString("EcatCme_NetworkPersonalizationPukRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network subset personalization PIN required..
        /// </summary>
        public static string EcatCme_NetworkSubsetPersonalizationPinRequired {
            get {
                return ResourceManager.GetString("EcatCme_NetworkSubsetPersonalizationPinRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network subset personalization PUK required..
        /// </summary>
        public static string EcatCme_NetworkSubsetPersonalizationPukRequired {
            get {
                return ResourceManager.GetString("EcatCme_NetworkSubsetPersonalizationPukRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network timeout..
        /// </summary>
        public static string EcatCme_NetworkTimeout {
            get {
                return ResourceManager.GetString("EcatCme_NetworkTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No connection to phone..
        /// </summary>
        public static string EcatCme_NoConnectionToPhone {
            get {
                return ResourceManager.GetString("EcatCme_NoConnectionToPhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No network service..
        /// </summary>
        public static string EcatCme_NoNetworkService {
            get {
                return ResourceManager.GetString("EcatCme_NoNetworkService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not found..
        /// </summary>
        public static string EcatCme_NotFound {
            get {
                return ResourceManager.GetString("EcatCme_NotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation not allowed..
        /// </summary>
        public static string EcatCme_OperationNotAllowed {
            get {
                return ResourceManager.GetString("EcatCme_OperationNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation not supported..
        /// </summary>
        public static string EcatCme_OperationNotSupported {
            get {
                return ResourceManager.GetString("EcatCme_OperationNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PH-FSIM PIN required..
        /// </summary>
        public static string EcatCme_PhFsimPinRequired {
            get {
                return ResourceManager.GetString("EcatCme_PhFsimPinRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PH-FSIM PUK required..
        /// </summary>
        public static string EcatCme_PhFsimPukRequired {
            get {
                return ResourceManager.GetString("EcatCme_PhFsimPukRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phone-adaptor link reserved..
        /// </summary>
        public static string EcatCme_PhoneAdaptorLinkReserved {
            get {
                return ResourceManager.GetString("EcatCme_PhoneAdaptorLinkReserved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phone failure..
        /// </summary>
        public static string EcatCme_PhoneFailure {
            get {
                return ResourceManager.GetString("EcatCme_PhoneFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PH-SIM PIN required..
        /// </summary>
        public static string EcatCme_PhSimPinRequired {
            get {
                return ResourceManager.GetString("EcatCme_PhSimPinRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service provider personalization PIN required..
        /// </summary>
        public static string EcatCme_ServiceProviderPersonalizationPinRequired {
            get {
                return ResourceManager.GetString("EcatCme_ServiceProviderPersonalizationPinRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service provider personalization PUK required..
        /// </summary>
        public static string EcatCme_ServiceProviderPersonalizationPukRequired {
            get {
                return ResourceManager.GetString("EcatCme_ServiceProviderPersonalizationPukRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SIM busy..
        /// </summary>
        public static string EcatCme_SimBusy {
            get {
                return ResourceManager.GetString("EcatCme_SimBusy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SIM failure..
        /// </summary>
        public static string EcatCme_SimFailure {
            get {
                return ResourceManager.GetString("EcatCme_SimFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SIM not inserted..
        /// </summary>
        public static string EcatCme_SimNotInserted {
            get {
                return ResourceManager.GetString("EcatCme_SimNotInserted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SIM PIN2 required..
        /// </summary>
        public static string EcatCme_SimPin2Required {
            get {
                return ResourceManager.GetString("EcatCme_SimPin2Required", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SIM PIN required..
        /// </summary>
        public static string EcatCme_SimPinRequired {
            get {
                return ResourceManager.GetString("EcatCme_SimPinRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SIM PUK2 required..
        /// </summary>
        public static string EcatCme_SimPuk2Required {
            get {
                return ResourceManager.GetString("EcatCme_SimPuk2Required", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SIM PUK required..
        /// </summary>
        public static string EcatCme_SimPukRequired {
            get {
                return ResourceManager.GetString("EcatCme_SimPukRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SIM wrong..
        /// </summary>
        public static string EcatCme_SimWrong {
            get {
                return ResourceManager.GetString("EcatCme_SimWrong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text string too long..
        /// </summary>
        public static string EcatCme_TextStringTooLong {
            get {
                return ResourceManager.GetString("EcatCme_TextStringTooLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown..
        /// </summary>
        public static string EcatCme_Unknown {
            get {
                return ResourceManager.GetString("EcatCme_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File system error..
        /// </summary>
        public static string EcatFs {
            get {
                return ResourceManager.GetString("EcatFs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generic error..
        /// </summary>
        public static string EcatGeneric {
            get {
                return ResourceManager.GetString("EcatGeneric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sqlite error..
        /// </summary>
        public static string EcatSqlite {
            get {
                return ResourceManager.GetString("EcatSqlite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Success..
        /// </summary>
        public static string EcatSuccess {
            get {
                return ResourceManager.GetString("EcatSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Eddy Stone.
        /// </summary>
        public static string EddyStone {
            get {
                return ResourceManager.GetString("EddyStone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Eddystone Sensor.
        /// </summary>
        public static string EddystoneSensor {
            get {
                return ResourceManager.GetString("EddystoneSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit scenario.
        /// </summary>
        public static string EditAccessoryScenarioDescription {
            get {
                return ResourceManager.GetString("EditAccessoryScenarioDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit scenario.
        /// </summary>
        public static string EditAccessoryScenarioTitle {
            get {
                return ResourceManager.GetString("EditAccessoryScenarioTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty lines found: {0}.
        /// </summary>
        public static string EmptyLinesFoundFmt {
            get {
                return ResourceManager.GetString("EmptyLinesFoundFmt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable.
        /// </summary>
        public static string Enable {
            get {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable PIN.
        /// </summary>
        public static string EnablePin {
            get {
                return ResourceManager.GetString("EnablePin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable PIN code.
        /// </summary>
        public static string EnablePinCode {
            get {
                return ResourceManager.GetString("EnablePinCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable the READ RECORDS button first in Settings.
        /// </summary>
        public static string EnableReadRecordsButtonFeatureNotEnabled {
            get {
                return ResourceManager.GetString("EnableReadRecordsButtonFeatureNotEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DTLS (secure).
        /// </summary>
        public static string EncryptionDtls {
            get {
                return ResourceManager.GetString("EncryptionDtls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not encrypted.
        /// </summary>
        public static string EncryptionNone {
            get {
                return ResourceManager.GetString("EncryptionNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encryption.
        /// </summary>
        public static string EncryptionStatus {
            get {
                return ResourceManager.GetString("EncryptionStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TLS (secure).
        /// </summary>
        public static string EncryptionTls {
            get {
                return ResourceManager.GetString("EncryptionTls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string EncryptionUnknown {
            get {
                return ResourceManager.GetString("EncryptionUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End on.
        /// </summary>
        public static string EndOn {
            get {
                return ResourceManager.GetString("EndOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End time.
        /// </summary>
        public static string EndTime {
            get {
                return ResourceManager.GetString("EndTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter.
        /// </summary>
        public static string Enter {
            get {
                return ResourceManager.GetString("Enter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter current activation code.
        /// </summary>
        public static string EnterCurrentCode {
            get {
                return ResourceManager.GetString("EnterCurrentCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter current password.
        /// </summary>
        public static string EnterCurrentPassword {
            get {
                return ResourceManager.GetString("EnterCurrentPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter current password.
        /// </summary>
        public static string EnterCurrentPasswordRecovery {
            get {
                return ResourceManager.GetString("EnterCurrentPasswordRecovery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter current primary password.
        /// </summary>
        public static string EnterCurrentPrimaryPassword {
            get {
                return ResourceManager.GetString("EnterCurrentPrimaryPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the current primary password.
        /// </summary>
        public static string EnterCurrentPrimaryPasswordDescription {
            get {
                return ResourceManager.GetString("EnterCurrentPrimaryPasswordDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter here.
        /// </summary>
        public static string EnterHere {
            get {
                return ResourceManager.GetString("EnterHere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter ICCID-based activation code.
        /// </summary>
        public static string EnterIccidActivationCode {
            get {
                return ResourceManager.GetString("EnterIccidActivationCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter new activation code.
        /// </summary>
        public static string EnterNewCode {
            get {
                return ResourceManager.GetString("EnterNewCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter new password.
        /// </summary>
        public static string EnterNewPassword {
            get {
                return ResourceManager.GetString("EnterNewPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter new password.
        /// </summary>
        public static string EnterNewPasswordRecovery {
            get {
                return ResourceManager.GetString("EnterNewPasswordRecovery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter password.
        /// </summary>
        public static string EnterPassword {
            get {
                return ResourceManager.GetString("EnterPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter primary password.
        /// </summary>
        public static string EnterPasswordPrimary {
            get {
                return ResourceManager.GetString("EnterPasswordPrimary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter password.
        /// </summary>
        public static string EnterPasswordRecovery {
            get {
                return ResourceManager.GetString("EnterPasswordRecovery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter PIN.
        /// </summary>
        public static string EnterPin {
            get {
                return ResourceManager.GetString("EnterPin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter PIN code.
        /// </summary>
        public static string EnterPinCode {
            get {
                return ResourceManager.GetString("EnterPinCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter unlock code.
        /// </summary>
        public static string EnterUnlockCode {
            get {
                return ResourceManager.GetString("EnterUnlockCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internal server error, try again..
        /// </summary>
        public static string Error_InternalServerError {
            get {
                return ResourceManager.GetString("Error_InternalServerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Request timeout, try again..
        /// </summary>
        public static string Error_RequestTimeout {
            get {
                return ResourceManager.GetString("Error_RequestTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error code: &apos;{0}&apos;.
        /// </summary>
        public static string ErrorCodeFmt {
            get {
                return ResourceManager.GetString("ErrorCodeFmt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error creating command &apos;{0}&apos;.
        /// </summary>
        public static string ErrorCreatingCommandFmt0 {
            get {
                return ResourceManager.GetString("ErrorCreatingCommandFmt0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error creating &apos;{0}&apos; connection manager.
        /// </summary>
        public static string ErrorCreatingConnectionManagerFmt0 {
            get {
                return ResourceManager.GetString("ErrorCreatingConnectionManagerFmt0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to add.
        /// </summary>
        public static string ErrorFailedToAdd {
            get {
                return ResourceManager.GetString("ErrorFailedToAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error getting release information.
        /// </summary>
        public static string ErrorGettingReleaseInformation {
            get {
                return ResourceManager.GetString("ErrorGettingReleaseInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occured while downloading &apos;{0}&apos; file. Error: &apos;{1}&apos;.
        /// </summary>
        public static string ErrorOccuredWhileDownloadingFileFmt1 {
            get {
                return ResourceManager.GetString("ErrorOccuredWhileDownloadingFileFmt1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred changing PIN.
        /// </summary>
        public static string ErrorOccurredChangingPin {
            get {
                return ResourceManager.GetString("ErrorOccurredChangingPin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred disabling PIN.
        /// </summary>
        public static string ErrorOccurredDisablingPin {
            get {
                return ResourceManager.GetString("ErrorOccurredDisablingPin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred enabling PIN.
        /// </summary>
        public static string ErrorOccurredEnablingPin {
            get {
                return ResourceManager.GetString("ErrorOccurredEnablingPin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred entering PIN.
        /// </summary>
        public static string ErrorOccurredEnteringPin {
            get {
                return ResourceManager.GetString("ErrorOccurredEnteringPin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error parsing parameters from response: &apos;{0}&apos;, {1} attempt response: &apos;{2}&apos;.
        /// </summary>
        public static string ErrorParsingParametersFromResponseAttemptResponseFmt2 {
            get {
                return ResourceManager.GetString("ErrorParsingParametersFromResponseAttemptResponseFmt2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error, response not valid: &apos;{0}&apos;.
        /// </summary>
        public static string ErrorResponseNotValidFmt0 {
            get {
                return ResourceManager.GetString("ErrorResponseNotValidFmt0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Errors in this file.
        /// </summary>
        public static string ErrorsInThisFile {
            get {
                return ResourceManager.GetString("ErrorsInThisFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occured getting block tooltip.
        /// </summary>
        public static string ErrorTile_Wasm_GetBlockTooltipAsync {
            get {
                return ResourceManager.GetString("ErrorTile_Wasm_GetBlockTooltipAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User authentication.
        /// </summary>
        public static string ErrorTitle_Authentication_Authenticate {
            get {
                return ResourceManager.GetString("ErrorTitle_Authentication_Authenticate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check for updates.
        /// </summary>
        public static string ErrorTitle_AutoUpdate_CheckForUpdates {
            get {
                return ResourceManager.GetString("ErrorTitle_AutoUpdate_CheckForUpdates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get release notes.
        /// </summary>
        public static string ErrorTitle_AutoUpdate_GetReleaseNotes {
            get {
                return ResourceManager.GetString("ErrorTitle_AutoUpdate_GetReleaseNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart and install.
        /// </summary>
        public static string ErrorTitle_AutoUpdate_RestartAndInstall {
            get {
                return ResourceManager.GetString("ErrorTitle_AutoUpdate_RestartAndInstall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Immediately begin downloading an available update.
        /// </summary>
        public static string ErrorTitle_AutoUpdate_StartDownloading {
            get {
                return ResourceManager.GetString("ErrorTitle_AutoUpdate_StartDownloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update availability.
        /// </summary>
        public static string ErrorTitle_AutoUpdate_UpdateAvailability {
            get {
                return ResourceManager.GetString("ErrorTitle_AutoUpdate_UpdateAvailability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get paired Bluetooth devices.
        /// </summary>
        public static string ErrorTitle_Ble_GetPairedDevices {
            get {
                return ResourceManager.GetString("ErrorTitle_Ble_GetPairedDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronously scan Bluetooth devices.
        /// </summary>
        public static string ErrorTitle_Ble_ScanBleDevices {
            get {
                return ResourceManager.GetString("ErrorTitle_Ble_ScanBleDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change password.
        /// </summary>
        public static string ErrorTitle_Command_ChangePassword {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_ChangePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change SIM PIN.
        /// </summary>
        public static string ErrorTitle_Command_ChangeSimPin {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_ChangeSimPin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete files.
        /// </summary>
        public static string ErrorTitle_Command_DeleteFiles {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_DeleteFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable SIM PIN.
        /// </summary>
        public static string ErrorTitle_Command_DisableSimPin {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_DisableSimPin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download certificates.
        /// </summary>
        public static string ErrorTitle_Command_DownloadCertificates {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_DownloadCertificates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download file.
        /// </summary>
        public static string ErrorTitle_Command_DownloadFile {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_DownloadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable SIM PIN.
        /// </summary>
        public static string ErrorTitle_Command_EnableSimPin {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_EnableSimPin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter SIM PIN.
        /// </summary>
        public static string ErrorTitle_Command_EnterSimPin {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_EnterSimPin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get certificates info.
        /// </summary>
        public static string ErrorTitle_Command_GetCertificatesInfo {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_GetCertificatesInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get DOUT list.
        /// </summary>
        public static string ErrorTitle_Command_GetDoutList {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_GetDoutList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get file info.
        /// </summary>
        public static string ErrorTitle_Command_GetFileInfo {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_GetFileInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RMV/LOCK command.
        /// </summary>
        public static string ErrorTitle_Command_RemovePassword {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_RemovePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset data.
        /// </summary>
        public static string ErrorTitle_Command_ResetData {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_ResetData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset SMS.
        /// </summary>
        public static string ErrorTitle_Command_ResetSms {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_ResetSms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send generic command.
        /// </summary>
        public static string ErrorTitle_Command_SendGenericCommand {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_SendGenericCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set password.
        /// </summary>
        public static string ErrorTitle_Command_SetPassword {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_SetPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle active SIM.
        /// </summary>
        public static string ErrorTitle_Command_ToggleActiveSim {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_ToggleActiveSim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle DOUT state.
        /// </summary>
        public static string ErrorTitle_Command_ToggleDoutState {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_ToggleDoutState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload certificates.
        /// </summary>
        public static string ErrorTitle_Command_UploadCertificate {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_UploadCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload file.
        /// </summary>
        public static string ErrorTitle_Command_UploadFile {
            get {
                return ResourceManager.GetString("ErrorTitle_Command_UploadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capture acceleration data.
        /// </summary>
        public static string ErrorTitle_DataExport_CaptureAcc {
            get {
                return ResourceManager.GetString("ErrorTitle_DataExport_CaptureAcc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capture logs.
        /// </summary>
        public static string ErrorTitle_DataExport_CaptureLogs {
            get {
                return ResourceManager.GetString("ErrorTitle_DataExport_CaptureLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read records.
        /// </summary>
        public static string ErrorTitle_DataExport_ReadRecords {
            get {
                return ResourceManager.GetString("ErrorTitle_DataExport_ReadRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string ErrorTitle_DataExport_Status {
            get {
                return ResourceManager.GetString("ErrorTitle_DataExport_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open browser.
        /// </summary>
        public static string ErrorTitle_DesktopHost_OpenBrowser {
            get {
                return ResourceManager.GetString("ErrorTitle_DesktopHost_OpenBrowser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open directory.
        /// </summary>
        public static string ErrorTitle_DesktopHost_OpenDirectory {
            get {
                return ResourceManager.GetString("ErrorTitle_DesktopHost_OpenDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open privacy policy window.
        /// </summary>
        public static string ErrorTitle_DesktopHost_OpenPrivacyPolicyWindow {
            get {
                return ResourceManager.GetString("ErrorTitle_DesktopHost_OpenPrivacyPolicyWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open special directory.
        /// </summary>
        public static string ErrorTitle_DesktopHost_OpenSpecialDirectory {
            get {
                return ResourceManager.GetString("ErrorTitle_DesktopHost_OpenSpecialDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show open file dialog.
        /// </summary>
        public static string ErrorTitle_DesktopHost_ShowOpenFileDialog {
            get {
                return ResourceManager.GetString("ErrorTitle_DesktopHost_ShowOpenFileDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show save file dialog.
        /// </summary>
        public static string ErrorTitle_DesktopHost_ShowSaveFileDialog {
            get {
                return ResourceManager.GetString("ErrorTitle_DesktopHost_ShowSaveFileDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect device.
        /// </summary>
        public static string ErrorTitle_Device_Connect {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_Connect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete CAN configuration file.
        /// </summary>
        public static string ErrorTitle_Device_DeleteCanConfigFile {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_DeleteCanConfigFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disconnect device.
        /// </summary>
        public static string ErrorTitle_Device_Disconnect {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_Disconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter password.
        /// </summary>
        public static string ErrorTitle_Device_EnterPassword {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_EnterPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter unlock code.
        /// </summary>
        public static string ErrorTitle_Device_EnterUnlockCode {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_EnterUnlockCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format SD.
        /// </summary>
        public static string ErrorTitle_Device_FormatSd {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_FormatSd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Dallas sensors.
        /// </summary>
        public static string ErrorTitle_Device_GetDallasSensors {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_GetDallasSensors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get PIN configuration.
        /// </summary>
        public static string ErrorTitle_Device_GetPinConfiguration {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_GetPinConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get security info.
        /// </summary>
        public static string ErrorTitle_Device_GetSecurityInfo {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_GetSecurityInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reboot device.
        /// </summary>
        public static string ErrorTitle_Device_RebootDevice {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_RebootDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconnect device.
        /// </summary>
        public static string ErrorTitle_Device_Reconnect {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_Reconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset device.
        /// </summary>
        public static string ErrorTitle_Device_Reset {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_Reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save device configuration.
        /// </summary>
        public static string ErrorTitle_Device_Save {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set PIN configuration.
        /// </summary>
        public static string ErrorTitle_Device_SetPinConfiguration {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_SetPinConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update firmware.
        /// </summary>
        public static string ErrorTitle_Device_UpdateFirmware {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_UpdateFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload CAN configuration file.
        /// </summary>
        public static string ErrorTitle_Device_UploadCanConfigFile {
            get {
                return ResourceManager.GetString("ErrorTitle_Device_UploadCanConfigFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get iBeacon authorization list.
        /// </summary>
        public static string ErrorTitle_DeviceAuthList_GetIBeaconAuthorizationList {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceAuthList_GetIBeaconAuthorizationList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get iButton authorization list.
        /// </summary>
        public static string ErrorTitle_DeviceAuthList_GetIButtonAuthorizationList {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceAuthList_GetIButtonAuthorizationList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove iBeacon authorization list.
        /// </summary>
        public static string ErrorTitle_DeviceAuthList_RemoveIBeaconAuthorizationList {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceAuthList_RemoveIBeaconAuthorizationList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove iButton authorization list.
        /// </summary>
        public static string ErrorTitle_DeviceAuthList_RemoveIButtonAuthorizationList {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceAuthList_RemoveIButtonAuthorizationList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set iBeacon authorization list.
        /// </summary>
        public static string ErrorTitle_DeviceAuthList_SetIBeaconAuthorizationList {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceAuthList_SetIBeaconAuthorizationList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set iButton authorization list.
        /// </summary>
        public static string ErrorTitle_DeviceAuthList_SetIButtonAuthorizationList {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceAuthList_SetIButtonAuthorizationList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear the list of paired devices.
        /// </summary>
        public static string ErrorTitle_DeviceBluetooth_ClearPairedDevices {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceBluetooth_ClearPairedDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pair with device.
        /// </summary>
        public static string ErrorTitle_DeviceBluetooth_PairWithDevice {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceBluetooth_PairWithDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove a device.
        /// </summary>
        public static string ErrorTitle_DeviceBluetooth_RemoveDevice {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceBluetooth_RemoveDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan for devices.
        /// </summary>
        public static string ErrorTitle_DeviceBluetooth_ScanForDevices {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceBluetooth_ScanForDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop scanning for devices.
        /// </summary>
        public static string ErrorTitle_DeviceBluetooth_StopScanningForDevices {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceBluetooth_StopScanningForDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get certificate info.
        /// </summary>
        public static string ErrorTitle_DeviceCertificate_GetCertificateInfoAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceCertificate_GetCertificateInfoAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload certificates.
        /// </summary>
        public static string ErrorTitle_DeviceCertificate_UploadCertificatesAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceCertificate_UploadCertificatesAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate device guide.
        /// </summary>
        public static string ErrorTitle_DeviceGuide_DeviceGuide {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceGuide_DeviceGuide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate device guide as completed.
        /// </summary>
        public static string ErrorTitle_DeviceGuide_SetAsCompleted {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceGuide_SetAsCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculate polynomial.
        /// </summary>
        public static string ErrorTitle_DeviceLls_CalculatePolynomial {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceLls_CalculatePolynomial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export LLS.
        /// </summary>
        public static string ErrorTitle_DeviceLls_ExportLls {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceLls_ExportLls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get available sensors.
        /// </summary>
        public static string ErrorTitle_DeviceLls_GetAvailableSensors {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceLls_GetAvailableSensors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get LLS list.
        /// </summary>
        public static string ErrorTitle_DeviceLls_LlsList {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceLls_LlsList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measure LLS.
        /// </summary>
        public static string ErrorTitle_DeviceLls_MeasureLls {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceLls_MeasureLls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset LLS list.
        /// </summary>
        public static string ErrorTitle_DeviceLls_ResetLlsList {
            get {
                return ResourceManager.GetString("ErrorTitle_DeviceLls_ResetLlsList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check configuration file version.
        /// </summary>
        public static string ErrorTitle_Editor_CheckConfigFileCompatibility {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_CheckConfigFileCompatibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get first available geozone.
        /// </summary>
        public static string ErrorTitle_Editor_GetFirstAvailableGeozone {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_GetFirstAvailableGeozone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get frame item.
        /// </summary>
        public static string ErrorTitle_Editor_GetFrameItem {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_GetFrameItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get frames.
        /// </summary>
        public static string ErrorTitle_Editor_GetFrames {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_GetFrames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get geozone.
        /// </summary>
        public static string ErrorTitle_Editor_GetGeozone {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_GetGeozone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get geozone table.
        /// </summary>
        public static string ErrorTitle_Editor_GetGeozoneTable {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_GetGeozoneTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get menu item.
        /// </summary>
        public static string ErrorTitle_Editor_GetMenuItem {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_GetMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load offline configuration from file.
        /// </summary>
        public static string ErrorTitle_Editor_LoadOfflineConfiguration {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_LoadOfflineConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load offline configuration as wasm binary data.
        /// </summary>
        public static string ErrorTitle_Editor_LoadOfflineConfigurationWeb {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_LoadOfflineConfigurationWeb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load translations from file.
        /// </summary>
        public static string ErrorTitle_Editor_LoadTranslations {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_LoadTranslations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open configuration from file.
        /// </summary>
        public static string ErrorTitle_Editor_OpenConfigurationFromFile {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_OpenConfigurationFromFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load configuration as wasm data.
        /// </summary>
        public static string ErrorTitle_Editor_OpenConfigurationFromFileWeb {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_OpenConfigurationFromFileWeb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Store configuration to file.
        /// </summary>
        public static string ErrorTitle_Editor_StoreConfigurationToFile {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_StoreConfigurationToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Store configuration as wasm binary data.
        /// </summary>
        public static string ErrorTitle_Editor_StoreConfigurationToWeb {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_StoreConfigurationToWeb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Translate dynamic strings.
        /// </summary>
        public static string ErrorTitle_Editor_TranslateDynamicStrings {
            get {
                return ResourceManager.GetString("ErrorTitle_Editor_TranslateDynamicStrings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Bluetooth devices.
        /// </summary>
        public static string ErrorTitle_EditorBluetooth_GetBluetoothDevices {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetooth_GetBluetoothDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Bluetooth modal.
        /// </summary>
        public static string ErrorTitle_EditorBluetooth_GetBluetoothModal {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetooth_GetBluetoothModal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Bluetooth preset list.
        /// </summary>
        public static string ErrorTitle_EditorBluetooth_GetBluetoothPresetList {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetooth_GetBluetoothPresetList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Bluetooth table.
        /// </summary>
        public static string ErrorTitle_EditorBluetooth_GetBluetoothTable {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetooth_GetBluetoothTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Bluetooth view.
        /// </summary>
        public static string ErrorTitle_EditorBluetooth_GetBluetoothView {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetooth_GetBluetoothView", resourceCulture);
            }
        }
    }
}
