namespace Configurator.StaticResources {
    using System;
    
    
    /// <summary>
    ///   The members that the other projects use and the first three designer files lack.
    ///   Their values are in Resources.resx.
    /// </summary>
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to The configuration file was made for another hardware version..
        /// </summary>
        public static string ConfigFileHwVersionMismatch {
            get {
                return ResourceManager.GetString("ConfigFileHwVersionMismatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The configuration file was made for another firmware version..
        /// </summary>
        public static string ConfigFileSwVersionMismatch {
            get {
                return ResourceManager.GetString("ConfigFileSwVersionMismatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        public static string Configuration {
            get {
                return ResourceManager.GetString("Configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This configuration file needs firmware {0} or newer..
        /// </summary>
        public static string ConfigurationFileFwVersionNotSupportedFormat {
            get {
                return ResourceManager.GetString("ConfigurationFileFwVersionNotSupportedFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration file not supported..
        /// </summary>
        public static string ConfigurationFileNotSupported {
            get {
                return ResourceManager.GetString("ConfigurationFileNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passwords omitted.
        /// </summary>
        public static string ConfigurationFilePasswordsOmitted {
            get {
                return ResourceManager.GetString("ConfigurationFilePasswordsOmitted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passwords are not stored in configuration files..
        /// </summary>
        public static string ConfigurationFilePasswordsOmittedDescription {
            get {
                return ResourceManager.GetString("ConfigurationFilePasswordsOmittedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration file spec not supported..
        /// </summary>
        public static string ConfigurationFileSpecNotSupported {
            get {
                return ResourceManager.GetString("ConfigurationFileSpecNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration for {0} at {1} is missing required documents: {2}..
        /// </summary>
        public static string ConfigurationForFamilyAtPathIsMissingRequiredDocumentsFmt_0_1_2 {
            get {
                return ResourceManager.GetString("ConfigurationForFamilyAtPathIsMissingRequiredDocumentsFmt_0_1_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMK configuration password required.
        /// </summary>
        public static string ConfigurationPasswordDmkRequired {
            get {
                return ResourceManager.GetString("ConfigurationPasswordDmkRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the DMK configuration password..
        /// </summary>
        public static string ConfigurationPasswordDmkRequired__Description_ {
            get {
                return ResourceManager.GetString("ConfigurationPasswordDmkRequired (Description)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary configuration password required.
        /// </summary>
        public static string ConfigurationPasswordPrimaryRequired {
            get {
                return ResourceManager.GetString("ConfigurationPasswordPrimaryRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the primary configuration password..
        /// </summary>
        public static string ConfigurationPasswordPrimaryRequired__Description_ {
            get {
                return ResourceManager.GetString("ConfigurationPasswordPrimaryRequired (Description)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recovery configuration password required.
        /// </summary>
        public static string ConfigurationPasswordRecoveryRequired {
            get {
                return ResourceManager.GetString("ConfigurationPasswordRecoveryRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the recovery configuration password..
        /// </summary>
        public static string ConfigurationPasswordRecoveryRequired__Description_ {
            get {
                return ResourceManager.GetString("ConfigurationPasswordRecoveryRequired (Description)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid CSV header. Expected &apos;{0}&apos;, found &apos;{1}&apos;..
        /// </summary>
        public static string CsvFileInvalidHeaderFmt2 {
            get {
                return ResourceManager.GetString("CsvFileInvalidHeaderFmt2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Csv file not geofence..
        /// </summary>
        public static string CsvFileNotGeofence {
            get {
                return ResourceManager.GetString("CsvFileNotGeofence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device configuration.
        /// </summary>
        public static string DeviceConfiguration {
            get {
                return ResourceManager.GetString("DeviceConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device family unknown..
        /// </summary>
        public static string DeviceFamilyUnknown {
            get {
                return ResourceManager.GetString("DeviceFamilyUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to delete {0} file from the device: {1}..
        /// </summary>
        public static string DeviceFileDeleteByTypeErrorFmt {
            get {
                return ResourceManager.GetString("DeviceFileDeleteByTypeErrorFmt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CRC mismatch.
        /// </summary>
        public static string DeviceFileStatus_CrcMismatch {
            get {
                return ResourceManager.GetString("DeviceFileStatus_CrcMismatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File already exists.
        /// </summary>
        public static string DeviceFileStatus_FileExists {
            get {
                return ResourceManager.GetString("DeviceFileStatus_FileExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File not found.
        /// </summary>
        public static string DeviceFileStatus_FileNotFound {
            get {
                return ResourceManager.GetString("DeviceFileStatus_FileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Out of memory.
        /// </summary>
        public static string DeviceFileStatus_OutOfMemory {
            get {
                return ResourceManager.GetString("DeviceFileStatus_OutOfMemory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device guide not found..
        /// </summary>
        public static string DeviceGuideNotFound {
            get {
                return ResourceManager.GetString("DeviceGuideNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device is locked..
        /// </summary>
        public static string DeviceIsLocked {
            get {
                return ResourceManager.GetString("DeviceIsLocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device is password protected..
        /// </summary>
        public static string DeviceIsPasswordProtected {
            get {
                return ResourceManager.GetString("DeviceIsPasswordProtected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device not connected..
        /// </summary>
        public static string DeviceNotConnected {
            get {
                return ResourceManager.GetString("DeviceNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device returned duplicated parameters..
        /// </summary>
        public static string DeviceReturnedDuplicatedParameters {
            get {
                return ResourceManager.GetString("DeviceReturnedDuplicatedParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device returned an error: {0}.
        /// </summary>
        public static string DeviceReturnedErrorFmt0 {
            get {
                return ResourceManager.GetString("DeviceReturnedErrorFmt0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Directory not found: {0}.
        /// </summary>
        public static string DirectoryNotFoundFmt_0 {
            get {
                return ResourceManager.GetString("DirectoryNotFoundFmt_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string DisabledTooltipGenericButtonTitle {
            get {
                return ResourceManager.GetString("DisabledTooltipGenericButtonTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} is not available.
        /// </summary>
        public static string DisabledTooltipGenericTitleFmt_0 {
            get {
                return ResourceManager.GetString("DisabledTooltipGenericTitleFmt_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to download the dump..
        /// </summary>
        public static string DownloadDumpFail {
            get {
                return ResourceManager.GetString("DownloadDumpFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DTB file not found..
        /// </summary>
        public static string DTBFileNotFound {
            get {
                return ResourceManager.GetString("DTBFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} duplicate value(s) found: {1}.
        /// </summary>
        public static string DuplicatesFoundFmt {
            get {
                return ResourceManager.GetString("DuplicatesFoundFmt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        public static string Fail {
            get {
                return ResourceManager.GetString("Fail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to create geozone {0}..
        /// </summary>
        public static string FailedToCreateGeozoneFmt1 {
            get {
                return ResourceManager.GetString("FailedToCreateGeozoneFmt1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to format file..
        /// </summary>
        public static string FailedToFormatFile {
            get {
                return ResourceManager.GetString("FailedToFormatFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to reconnect to device..
        /// </summary>
        public static string FailedToReconnectToDevice {
            get {
                return ResourceManager.GetString("FailedToReconnectToDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to save file {0}..
        /// </summary>
        public static string FailedToSaveFileFrmt {
            get {
                return ResourceManager.GetString("FailedToSaveFileFrmt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to save parameters. Error code: {0}, category: {1}..
        /// </summary>
        public static string FailedToSaveParametersWithErrorFmt2 {
            get {
                return ResourceManager.GetString("FailedToSaveParametersWithErrorFmt2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to set password..
        /// </summary>
        public static string FailedToSetPassword {
            get {
                return ResourceManager.GetString("FailedToSetPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file exceeds the limit of {0} IDs..
        /// </summary>
        public static string FileExceedsLimitIdsFmt {
            get {
                return ResourceManager.GetString("FileExceedsLimitIdsFmt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File is empty..
        /// </summary>
        public static string FileIsEmpty {
            get {
                return ResourceManager.GetString("FileIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File does not exist..
        /// </summary>
        public static string FileNotExist {
            get {
                return ResourceManager.GetString("FileNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File successfully formatted..
        /// </summary>
        public static string FileSuccessfullyFormatted {
            get {
                return ResourceManager.GetString("FileSuccessfullyFormatted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File system error..
        /// </summary>
        public static string FileSystemError {
            get {
                return ResourceManager.GetString("FileSystemError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File type not supported for file operation..
        /// </summary>
        public static string FileTypeNotSupportedForFileOperation {
            get {
                return ResourceManager.GetString("FileTypeNotSupportedForFileOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The device does not support file operations by path..
        /// </summary>
        public static string FileUploadByPathSupported {
            get {
                return ResourceManager.GetString("FileUploadByPathSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware bundle device does not support firmware bundle..
        /// </summary>
        public static string FirmwareBundleDeviceDoesNotSupportFirmwareBundle {
            get {
                return ResourceManager.GetString("FirmwareBundleDeviceDoesNotSupportFirmwareBundle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware bundle failed to deserialize manifest..
        /// </summary>
        public static string FirmwareBundleFailedToDeserializeManifest {
            get {
                return ResourceManager.GetString("FirmwareBundleFailedToDeserializeManifest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware bundle failed to get manifest..
        /// </summary>
        public static string FirmwareBundleFailedToGetManifest {
            get {
                return ResourceManager.GetString("FirmwareBundleFailedToGetManifest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File {0} was not found in the firmware bundle..
        /// </summary>
        public static string FirmwareBundleFileNotFoundFmt0 {
            get {
                return ResourceManager.GetString("FirmwareBundleFileNotFoundFmt0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware bundle incomplete..
        /// </summary>
        public static string FirmwareBundleIncomplete {
            get {
                return ResourceManager.GetString("FirmwareBundleIncomplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware bundle invalid format..
        /// </summary>
        public static string FirmwareBundleInvalidFormat {
            get {
                return ResourceManager.GetString("FirmwareBundleInvalidFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware bundle no manifest..
        /// </summary>
        public static string FirmwareBundleNoManifest {
            get {
                return ResourceManager.GetString("FirmwareBundleNoManifest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware bundle not applicable..
        /// </summary>
        public static string FirmwareBundleNotApplicable {
            get {
                return ResourceManager.GetString("FirmwareBundleNotApplicable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware bundle unexpected error..
        /// </summary>
        public static string FirmwareBundleUnexpectedError {
            get {
                return ResourceManager.GetString("FirmwareBundleUnexpectedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frame item not found..
        /// </summary>
        public static string FrameItemNotFound {
            get {
                return ResourceManager.GetString("FrameItemNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error {1} (category {0})..
        /// </summary>
        public static string GenericErrorFmt1 {
            get {
                return ResourceManager.GetString("GenericErrorFmt1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geofence file structure not defined..
        /// </summary>
        public static string GeofenceFileStructureNotDefined {
            get {
                return ResourceManager.GetString("GeofenceFileStructureNotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geofence file version {0} is not supported. Expected version {1}..
        /// </summary>
        public static string GeofenceFileVersionNotSupportedFmt2 {
            get {
                return ResourceManager.GetString("GeofenceFileVersionNotSupportedFmt2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geofence version not defined..
        /// </summary>
        public static string GeofenceVersionNotDefined {
            get {
                return ResourceManager.GetString("GeofenceVersionNotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geozone {0}.
        /// </summary>
        public static string GeozoneNameFmt0 {
            get {
                return ResourceManager.GetString("GeozoneNameFmt0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geozone not available..
        /// </summary>
        public static string GeozoneNotAvailable {
            get {
                return ResourceManager.GetString("GeozoneNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geozone {0} not found..
        /// </summary>
        public static string GeozoneNotFoundFmt1 {
            get {
                return ResourceManager.GetString("GeozoneNotFoundFmt1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geozone template not defined..
        /// </summary>
        public static string GeozoneTemplateNotDefined {
            get {
                return ResourceManager.GetString("GeozoneTemplateNotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to get the layout..
        /// </summary>
        public static string GetLayoutFail {
            get {
                return ResourceManager.GetString("GetLayoutFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to get the parameters..
        /// </summary>
        public static string GetParametersFail {
            get {
                return ResourceManager.GetString("GetParametersFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hardware not supported..
        /// </summary>
        public static string HardwareNotSupported {
            get {
                return ResourceManager.GetString("HardwareNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect password..
        /// </summary>
        public static string IncorrectPassword {
            get {
                return ResourceManager.GetString("IncorrectPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid cydevex modem firmware file name..
        /// </summary>
        public static string InvalidCydevexModemFirmwareFileName {
            get {
                return ResourceManager.GetString("InvalidCydevexModemFirmwareFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid DTB file name..
        /// </summary>
        public static string InvalidDTBFileName {
            get {
                return ResourceManager.GetString("InvalidDTBFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid file type for file operation by path..
        /// </summary>
        public static string InvalidFileTypeForFileOperationByPath {
            get {
                return ResourceManager.GetString("InvalidFileTypeForFileOperationByPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid file type. Allowed types: {0}..
        /// </summary>
        public static string InvalidFileTypeFormat {
            get {
                return ResourceManager.GetString("InvalidFileTypeFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid imei..
        /// </summary>
        public static string InvalidImei {
            get {
                return ResourceManager.GetString("InvalidImei", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid meig modem firmware file name..
        /// </summary>
        public static string InvalidMeigModemFirmwareFileName {
            get {
                return ResourceManager.GetString("InvalidMeigModemFirmwareFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid netprisma modem firmware file name..
        /// </summary>
        public static string InvalidNetprismaModemFirmwareFileName {
            get {
                return ResourceManager.GetString("InvalidNetprismaModemFirmwareFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid password..
        /// </summary>
        public static string InvalidPassword {
            get {
                return ResourceManager.GetString("InvalidPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid password format..
        /// </summary>
        public static string InvalidPasswordFormat {
            get {
                return ResourceManager.GetString("InvalidPasswordFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid response received from device..
        /// </summary>
        public static string InvalidResponseReceivedFromDevice {
            get {
                return ResourceManager.GetString("InvalidResponseReceivedFromDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid values found.
        /// </summary>
        public static string InvalidValuesFound {
            get {
                return ResourceManager.GetString("InvalidValuesFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layout no manual geofence..
        /// </summary>
        public static string LayoutNoManualGeofence {
            get {
                return ResourceManager.GetString("LayoutNoManualGeofence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Menu item not found..
        /// </summary>
        public static string MenuItemNotFound {
            get {
                return ResourceManager.GetString("MenuItemNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modem file not supported..
        /// </summary>
        public static string ModemFileNotSupported {
            get {
                return ResourceManager.GetString("ModemFileNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file is for modem {0}, but the device has modem {1}..
        /// </summary>
        public static string ModemFileNotSupportedByDeviceFmt1 {
            get {
                return ResourceManager.GetString("ModemFileNotSupportedByDeviceFmt1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modem not ready..
        /// </summary>
        public static string ModemNotReady {
            get {
                return ResourceManager.GetString("ModemNotReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to mV.
        /// </summary>
        public static string mV {
            get {
                return ResourceManager.GetString("mV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No certificates provided..
        /// </summary>
        public static string NoCertificatesProvided {
            get {
                return ResourceManager.GetString("NoCertificatesProvided", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No configuration..
        /// </summary>
        public static string NoConfiguration {
            get {
                return ResourceManager.GetString("NoConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No documents could be loaded for family {0}..
        /// </summary>
        public static string NoDocumentsCouldBeLoadedForFamilyFmt_0 {
            get {
                return ResourceManager.GetString("NoDocumentsCouldBeLoadedForFamilyFmt_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No dump files..
        /// </summary>
        public static string NoDumpFiles {
            get {
                return ResourceManager.GetString("NoDumpFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The device is not connected to external power..
        /// </summary>
        public static string NoExternalPowerAlertDescription {
            get {
                return ResourceManager.GetString("NoExternalPowerAlertDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No external power.
        /// </summary>
        public static string NoExternalPowerAlertTitle {
            get {
                return ResourceManager.GetString("NoExternalPowerAlertTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No files found for spec {0} of family {1}..
        /// </summary>
        public static string NoFilesFoundForSpecFamilyFmt_0_1 {
            get {
                return ResourceManager.GetString("NoFilesFoundForSpecFamilyFmt_0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No info was received from device..
        /// </summary>
        public static string NoInfoWasReceivedFromDevice {
            get {
                return ResourceManager.GetString("NoInfoWasReceivedFromDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No layout metadata..
        /// </summary>
        public static string NoLayoutMetadata {
            get {
                return ResourceManager.GetString("NoLayoutMetadata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No path found for spec {0} ({1}) of family {2}..
        /// </summary>
        public static string NoPathToSpecFoundFmt_0_1_2 {
            get {
                return ResourceManager.GetString("NoPathToSpecFoundFmt_0_1_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No pin configuration for device..
        /// </summary>
        public static string NoPinConfigurationForDevice {
            get {
                return ResourceManager.GetString("NoPinConfigurationForDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not connected..
        /// </summary>
        public static string NotConnected {
            get {
                return ResourceManager.GetString("NotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not found.
        /// </summary>
        public static string NotFound {
            get {
                return ResourceManager.GetString("NotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not implemented..
        /// </summary>
        public static string NotImplemented {
            get {
                return ResourceManager.GetString("NotImplemented", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not supported..
        /// </summary>
        public static string NotSupported {
            get {
                return ResourceManager.GetString("NotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not supported.
        /// </summary>
        public static string NotSupportedSimple {
            get {
                return ResourceManager.GetString("NotSupportedSimple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only changes are saved; remote-update (FOTA) settings are always included..
        /// </summary>
        public static string Only_changes_always_includes_fota_web_settings {
            get {
                return ResourceManager.GetString("Only_changes_always_includes_fota_web_settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation error..
        /// </summary>
        public static string OperationError {
            get {
                return ResourceManager.GetString("OperationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation timeout..
        /// </summary>
        public static string OperationTimeout {
            get {
                return ResourceManager.GetString("OperationTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation was cancelled..
        /// </summary>
        public static string OperationWasCancelled {
            get {
                return ResourceManager.GetString("OperationWasCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Param does not exist..
        /// </summary>
        public static string ParamDoesNotExist {
            get {
                return ResourceManager.GetString("ParamDoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter {0} does not exist..
        /// </summary>
        public static string ParameterDoesNotExistsFmt {
            get {
                return ResourceManager.GetString("ParameterDoesNotExistsFmt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Param out of bounds..
        /// </summary>
        public static string ParamOutOfBounds {
            get {
                return ResourceManager.GetString("ParamOutOfBounds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Param type not supported..
        /// </summary>
        public static string ParamTypeNotSupported {
            get {
                return ResourceManager.GetString("ParamTypeNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Param value not present..
        /// </summary>
        public static string ParamValueNotPresent {
            get {
                return ResourceManager.GetString("ParamValueNotPresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port is not initialized..
        /// </summary>
        public static string PortIsNotInitialized {
            get {
                return ResourceManager.GetString("PortIsNotInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port {0} is not open..
        /// </summary>
        public static string PortIsNotOpenFmt0 {
            get {
                return ResourceManager.GetString("PortIsNotOpenFmt0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port is null..
        /// </summary>
        public static string PortIsNull {
            get {
                return ResourceManager.GetString("PortIsNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Received empty pin configuration..
        /// </summary>
        public static string ReceivedEmptyPinConfiguration {
            get {
                return ResourceManager.GetString("ReceivedEmptyPinConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device returned a negative response. Error code: {0}, category: {1}..
        /// </summary>
        public static string ReceivedNegativeResponseFmt2 {
            get {
                return ResourceManager.GetString("ReceivedNegativeResponseFmt2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requested device family {0} does not exist..
        /// </summary>
        public static string RequestedFamilyDoesNotExistFmt_0 {
            get {
                return ResourceManager.GetString("RequestedFamilyDoesNotExistFmt_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only {0} of {1} parameters were saved to the device..
        /// </summary>
        public static string SavedNotAllParametersToDeviceFmt1 {
            get {
                return ResourceManager.GetString("SavedNotAllParametersToDeviceFmt1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search term too short..
        /// </summary>
        public static string SearchTermTooShort {
            get {
                return ResourceManager.GetString("SearchTermTooShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sim not found..
        /// </summary>
        public static string SimNotFound {
            get {
                return ResourceManager.GetString("SimNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Software version not found..
        /// </summary>
        public static string SoftwareVersionNotFound {
            get {
                return ResourceManager.GetString("SoftwareVersionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Success.
        /// </summary>
        public static string Success {
            get {
                return ResourceManager.GetString("Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to get parameters from database..
        /// </summary>
        public static string UnableToGetParametersFromDatabase {
            get {
                return ResourceManager.GetString("UnableToGetParametersFromDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to open {0}..
        /// </summary>
        public static string UnableToOpenFmt0 {
            get {
                return ResourceManager.GetString("UnableToOpenFmt0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unexpected error..
        /// </summary>
        public static string UnexpectedError {
            get {
                return ResourceManager.GetString("UnexpectedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown error..
        /// </summary>
        public static string UnknownError {
            get {
                return ResourceManager.GetString("UnknownError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsupported configuration.
        /// </summary>
        public static string UnsupportedConfiguration {
            get {
                return ResourceManager.GetString("UnsupportedConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsupported spec firmware.
        /// </summary>
        public static string UnsupportedSpecFirmware {
            get {
                return ResourceManager.GetString("UnsupportedSpecFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update the firmware to {0} or newer to configure this device..
        /// </summary>
        public static string UpdateFirmwareToConfigureFormat {
            get {
                return ResourceManager.GetString("UpdateFirmwareToConfigureFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update firmware version.
        /// </summary>
        public static string UpdateFirmwareVersion {
            get {
                return ResourceManager.GetString("UpdateFirmwareVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bluetooth firmware update key.
        /// </summary>
        public static string UserKey_BluetoothFWUpdateKey {
            get {
                return ResourceManager.GetString("UserKey_BluetoothFWUpdateKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CAN firmware update key.
        /// </summary>
        public static string UserKey_CanFWUpdateKey {
            get {
                return ResourceManager.GetString("UserKey_CanFWUpdateKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DTB update key.
        /// </summary>
        public static string UserKey_DtbUpdateKey {
            get {
                return ResourceManager.GetString("UserKey_DtbUpdateKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Experimental firmware key.
        /// </summary>
        public static string UserKey_ExpFWKey {
            get {
                return ResourceManager.GetString("UserKey_ExpFWKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FOTA API key.
        /// </summary>
        public static string UserKey_FotaApiKey {
            get {
                return ResourceManager.GetString("UserKey_FotaApiKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modem firmware update key.
        /// </summary>
        public static string UserKey_ModemFWUpdateKey {
            get {
                return ResourceManager.GetString("UserKey_ModemFWUpdateKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spec firmware key.
        /// </summary>
        public static string UserKey_SpecFWKey {
            get {
                return ResourceManager.GetString("UserKey_SpecFWKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value can&apos;t be empty..
        /// </summary>
        public static string ValueCantBeEmpty {
            get {
                return ResourceManager.GetString("ValueCantBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vendor specific error {0}..
        /// </summary>
        public static string VendorSpecificErrorFmt0 {
            get {
                return ResourceManager.GetString("VendorSpecificErrorFmt0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hardware version cannot be empty..
        /// </summary>
        public static string VersionNoNull {
            get {
                return ResourceManager.GetString("VersionNoNull", resourceCulture);
            }
        }
    }
}
