namespace Configurator.StaticResources {
    using System;
    
    
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Error while removing sensor.
        /// </summary>
        public static string ErrorTitle_EditorBluetooth_RemoveSensor {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetooth_RemoveSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while saving Bluetooth preset.
        /// </summary>
        public static string ErrorTitle_EditorBluetooth_SaveBluetoothPreset {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetooth_SaveBluetoothPreset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating sensor.
        /// </summary>
        public static string ErrorTitle_EditorBluetooth_UpdateSensorTable {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetooth_UpdateSensorTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting a list of paired BLE devices.
        /// </summary>
        public static string ErrorTitle_EditorBluetoothBle_GetPairedDevices {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetoothBle_GetPairedDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while removing Bluetooth Low energy device.
        /// </summary>
        public static string ErrorTitle_EditorBluetoothBle_RemoveBleDevice {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetoothBle_RemoveBleDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while scanning for Bluetooth Low energy devices.
        /// </summary>
        public static string ErrorTitle_EditorBluetoothBle_ScanDevices {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetoothBle_ScanDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while storing Bluetooth Low energy device.
        /// </summary>
        public static string ErrorTitle_EditorBluetoothBle_StoreBleDevice {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetoothBle_StoreBleDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating Bluetooth Low energy device.
        /// </summary>
        public static string ErrorTitle_EditorBluetoothBle_UpdateBleDevice {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetoothBle_UpdateBleDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting available IO items.
        /// </summary>
        public static string ErrorTitle_EditorBluetoothCustomScenario_GetAvailableIoItems {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetoothCustomScenario_GetAvailableIoItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting IO items.
        /// </summary>
        public static string ErrorTitle_EditorBluetoothCustomScenario_GetIoItems {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetoothCustomScenario_GetIoItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting IO items.
        /// </summary>
        public static string ErrorTitle_EditorBluetoothCustomScenario_GetSlotIoItems {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetoothCustomScenario_GetSlotIoItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting device types.
        /// </summary>
        public static string ErrorTitle_EditorBluetoothDeviceType_GetDeviceTypes {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetoothDeviceType_GetDeviceTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting scenarios.
        /// </summary>
        public static string ErrorTitle_EditorBluetoothScenario_GetDeviceTypeScenarios {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetoothScenario_GetDeviceTypeScenarios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting scenarios.
        /// </summary>
        public static string ErrorTitle_EditorBluetoothScenario_GetScenarios {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorBluetoothScenario_GetScenarios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while deleting geozone.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofence_DeleteGeozone {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofence_DeleteGeozone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while deleting geozones.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofence_DeleteGeozones {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofence_DeleteGeozones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while downloading geofence CSV.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofence_DownloadGeofenceCsv {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofence_DownloadGeofenceCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while exporting manual geofence.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofence_ExportManualGeofence {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofence_ExportManualGeofence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting geofence.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofence_GetGeozone {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofence_GetGeozone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting geozone table.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofence_GetGeozoneTable {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofence_GetGeozoneTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while importing geofence CSV.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofence_ImportGeofenceCsv {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofence_ImportGeofenceCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while saving geofence to device.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofence_SaveToDevice {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofence_SaveToDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while uploading geofence CSV.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofence_UploadGeofenceCsv {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofence_UploadGeofenceCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting modified parameters.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofenceParameter_GetModifiedParameters {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofenceParameter_GetModifiedParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while testing visibilities.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofenceParameter_TestVisibilities {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofenceParameter_TestVisibilities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while testing visibility.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofenceParameter_TestVisibility {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofenceParameter_TestVisibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating manual geofence parameter.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofenceParameter_UpdateParameter {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofenceParameter_UpdateParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating manual geofence parameters.
        /// </summary>
        public static string ErrorTitle_EditorManualGeofenceParameter_UpdateParameters {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorManualGeofenceParameter_UpdateParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating.
        /// </summary>
        public static string ErrorTitle_EditorUIWidgets_Update {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorUIWidgets_Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating.
        /// </summary>
        public static string ErrorTitle_EditorUIWidgets_UpdateAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_EditorUIWidgets_UpdateAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting vehicles for FOTA.
        /// </summary>
        public static string ErrorTitle_Fota_GetVehicles {
            get {
                return ResourceManager.GetString("ErrorTitle_Fota_GetVehicles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while opening configuration in fota server.
        /// </summary>
        public static string ErrorTitle_FotaServer_OpenConfiguration {
            get {
                return ResourceManager.GetString("ErrorTitle_FotaServer_OpenConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while opening configuration in fota web.
        /// </summary>
        public static string ErrorTitle_FotaServer_OpenConfigurationWeb {
            get {
                return ResourceManager.GetString("ErrorTitle_FotaServer_OpenConfigurationWeb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while sending configuration to fota server.
        /// </summary>
        public static string ErrorTitle_FotaServer_SendConfiguration {
            get {
                return ResourceManager.GetString("ErrorTitle_FotaServer_SendConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while sending configuration to fota web.
        /// </summary>
        public static string ErrorTitle_FotaServer_SendConfigurationWeb {
            get {
                return ResourceManager.GetString("ErrorTitle_FotaServer_SendConfigurationWeb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting block help.
        /// </summary>
        public static string ErrorTitle_Help_GetBlockHelp {
            get {
                return ResourceManager.GetString("ErrorTitle_Help_GetBlockHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting help.
        /// </summary>
        public static string ErrorTitle_Help_GetParameterHelp {
            get {
                return ResourceManager.GetString("ErrorTitle_Help_GetParameterHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internal Server Error.
        /// </summary>
        public static string ErrorTitle_InternalServerError {
            get {
                return ResourceManager.GetString("ErrorTitle_InternalServerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting available languages.
        /// </summary>
        public static string ErrorTitle_Language_GetAvailableLanguages {
            get {
                return ResourceManager.GetString("ErrorTitle_Language_GetAvailableLanguages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while cleaning cache.
        /// </summary>
        public static string ErrorTitle_LayoutCache_Clear {
            get {
                return ResourceManager.GetString("ErrorTitle_LayoutCache_Clear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting all available log filters.
        /// </summary>
        public static string ErrorTitle_LogFilter_GetAllAvailableLogFilters {
            get {
                return ResourceManager.GetString("ErrorTitle_LogFilter_GetAllAvailableLogFilters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting applied log filters.
        /// </summary>
        public static string ErrorTitle_LogFilter_GetLogFilters {
            get {
                return ResourceManager.GetString("ErrorTitle_LogFilter_GetLogFilters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while resetting log filters.
        /// </summary>
        public static string ErrorTitle_LogFilter_ResetLogFilters {
            get {
                return ResourceManager.GetString("ErrorTitle_LogFilter_ResetLogFilters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while saving log filters.
        /// </summary>
        public static string ErrorTitle_LogFilter_SaveLogFilters {
            get {
                return ResourceManager.GetString("ErrorTitle_LogFilter_SaveLogFilters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while setting log filters and getting the selected ones.
        /// </summary>
        public static string ErrorTitle_LogFilter_SetLogFiltersAndGet {
            get {
                return ResourceManager.GetString("ErrorTitle_LogFilter_SetLogFiltersAndGet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting OSM tile.
        /// </summary>
        public static string ErrorTitle_OsmTileProxy_GetTile {
            get {
                return ResourceManager.GetString("ErrorTitle_OsmTileProxy_GetTile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting block help.
        /// </summary>
        public static string ErrorTitle_ParameterHelp_GetBlockHelp {
            get {
                return ResourceManager.GetString("ErrorTitle_ParameterHelp_GetBlockHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting help.
        /// </summary>
        public static string ErrorTitle_ParameterHelp_GetParameterHelp {
            get {
                return ResourceManager.GetString("ErrorTitle_ParameterHelp_GetParameterHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while batch updating parameters.
        /// </summary>
        public static string ErrorTitle_Parameters_BatchUpdate {
            get {
                return ResourceManager.GetString("ErrorTitle_Parameters_BatchUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while checking configuration file compatibility.
        /// </summary>
        public static string ErrorTitle_Parameters_CheckConfigFileCompatibility {
            get {
                return ResourceManager.GetString("ErrorTitle_Parameters_CheckConfigFileCompatibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting IO values.
        /// </summary>
        public static string ErrorTitle_Parameters_GetIoValuesAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Parameters_GetIoValuesAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while importing parameters from CSV for list configuration.
        /// </summary>
        public static string ErrorTitle_Parameters_ImportCsvForListConfig {
            get {
                return ResourceManager.GetString("ErrorTitle_Parameters_ImportCsvForListConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while loading parameters from file.
        /// </summary>
        public static string ErrorTitle_Parameters_LoadFromFile {
            get {
                return ResourceManager.GetString("ErrorTitle_Parameters_LoadFromFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while resetting parameters.
        /// </summary>
        public static string ErrorTitle_Parameters_ResetParameters {
            get {
                return ResourceManager.GetString("ErrorTitle_Parameters_ResetParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while resolving modified parameters.
        /// </summary>
        public static string ErrorTitle_Parameters_ResolveModifiedParameters {
            get {
                return ResourceManager.GetString("ErrorTitle_Parameters_ResolveModifiedParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while testing visibility.
        /// </summary>
        public static string ErrorTitle_Parameters_TestVisibility {
            get {
                return ResourceManager.GetString("ErrorTitle_Parameters_TestVisibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating.
        /// </summary>
        public static string ErrorTitle_Parameters_Update {
            get {
                return ResourceManager.GetString("ErrorTitle_Parameters_Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating.
        /// </summary>
        public static string ErrorTitle_Parameters_ValidateParameter {
            get {
                return ResourceManager.GetString("ErrorTitle_Parameters_ValidateParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Request Timeout.
        /// </summary>
        public static string ErrorTitle_RequestTimeout {
            get {
                return ResourceManager.GetString("ErrorTitle_RequestTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while searching for AVL.
        /// </summary>
        public static string ErrorTitle_Search_AvlSearch {
            get {
                return ResourceManager.GetString("ErrorTitle_Search_AvlSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while searching.
        /// </summary>
        public static string ErrorTitle_Search_Search {
            get {
                return ResourceManager.GetString("ErrorTitle_Search_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting system information.
        /// </summary>
        public static string ErrorTitle_Settings_GetSystemInformation {
            get {
                return ResourceManager.GetString("ErrorTitle_Settings_GetSystemInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting user settings.
        /// </summary>
        public static string ErrorTitle_Settings_GetUserSettings {
            get {
                return ResourceManager.GetString("ErrorTitle_Settings_GetUserSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while setting hide options.
        /// </summary>
        public static string ErrorTitle_Settings_SetHideOptions {
            get {
                return ResourceManager.GetString("ErrorTitle_Settings_SetHideOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while setting user setting.
        /// </summary>
        public static string ErrorTitle_Settings_SetUserSettings {
            get {
                return ResourceManager.GetString("ErrorTitle_Settings_SetUserSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting all available specs.
        /// </summary>
        public static string ErrorTitle_Specs_GetAllSpecs {
            get {
                return ResourceManager.GetString("ErrorTitle_Specs_GetAllSpecs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting assigned specs.
        /// </summary>
        public static string ErrorTitle_Specs_GetAssignedSpecs {
            get {
                return ResourceManager.GetString("ErrorTitle_Specs_GetAssignedSpecs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting available devices.
        /// </summary>
        public static string ErrorTitle_Startup_GetDevices {
            get {
                return ResourceManager.GetString("ErrorTitle_Startup_GetDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting dynamic features.
        /// </summary>
        public static string ErrorTitle_Startup_GetDynamicFeatures {
            get {
                return ResourceManager.GetString("ErrorTitle_Startup_GetDynamicFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting experimental configurations.
        /// </summary>
        public static string ErrorTitle_Startup_GetExperimentalConfigurations {
            get {
                return ResourceManager.GetString("ErrorTitle_Startup_GetExperimentalConfigurations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting available translations.
        /// </summary>
        public static string ErrorTitle_Startup_GetTranslations {
            get {
                return ResourceManager.GetString("ErrorTitle_Startup_GetTranslations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting user info.
        /// </summary>
        public static string ErrorTitle_Startup_GetUserInfo {
            get {
                return ResourceManager.GetString("ErrorTitle_Startup_GetUserInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while using selected configuration.
        /// </summary>
        public static string ErrorTitle_Startup_UseExternalConfiguration {
            get {
                return ResourceManager.GetString("ErrorTitle_Startup_UseExternalConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while logging load time.
        /// </summary>
        public static string ErrorTitle_Telemetry_LogLoadTime {
            get {
                return ResourceManager.GetString("ErrorTitle_Telemetry_LogLoadTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while connecting to port.
        /// </summary>
        public static string ErrorTitle_Terminal_ConnectToPort {
            get {
                return ResourceManager.GetString("ErrorTitle_Terminal_ConnectToPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while disconnecting from port.
        /// </summary>
        public static string ErrorTitle_Terminal_DisconnectFromPort {
            get {
                return ResourceManager.GetString("ErrorTitle_Terminal_DisconnectFromPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while keeping debug log.
        /// </summary>
        public static string ErrorTitle_Terminal_KeepDebugLog {
            get {
                return ResourceManager.GetString("ErrorTitle_Terminal_KeepDebugLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while listing available ports.
        /// </summary>
        public static string ErrorTitle_Terminal_ListAvailablePorts {
            get {
                return ResourceManager.GetString("ErrorTitle_Terminal_ListAvailablePorts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while sending text command to device.
        /// </summary>
        public static string ErrorTitle_Terminal_SendTextCommandToDevice {
            get {
                return ResourceManager.GetString("ErrorTitle_Terminal_SendTextCommandToDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while stopping debug log.
        /// </summary>
        public static string ErrorTitle_Terminal_StopDebugLog {
            get {
                return ResourceManager.GetString("ErrorTitle_Terminal_StopDebugLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting DTB file.
        /// </summary>
        public static string ErrorTitle_UpdateFile_GetDtbFile {
            get {
                return ResourceManager.GetString("ErrorTitle_UpdateFile_GetDtbFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting firmware bundle update info.
        /// </summary>
        public static string ErrorTitle_UpdateFile_GetFirmwareBundleUpdateInfo {
            get {
                return ResourceManager.GetString("ErrorTitle_UpdateFile_GetFirmwareBundleUpdateInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting modem file.
        /// </summary>
        public static string ErrorTitle_UpdateFile_GetModemFile {
            get {
                return ResourceManager.GetString("ErrorTitle_UpdateFile_GetModemFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting user info.
        /// </summary>
        public static string ErrorTitle_UserInfo_GetUserInfo {
            get {
                return ResourceManager.GetString("ErrorTitle_UserInfo_GetUserInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while adding new key.
        /// </summary>
        public static string ErrorTitle_UserKeys_AddKey {
            get {
                return ResourceManager.GetString("ErrorTitle_UserKeys_AddKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while deleting key.
        /// </summary>
        public static string ErrorTitle_UserKeys_DeleteKey {
            get {
                return ResourceManager.GetString("ErrorTitle_UserKeys_DeleteKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while deleting keys.
        /// </summary>
        public static string ErrorTitle_UserKeys_DeleteKeys {
            get {
                return ResourceManager.GetString("ErrorTitle_UserKeys_DeleteKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting all keys.
        /// </summary>
        public static string ErrorTitle_UserKeys_GetAllKeys {
            get {
                return ResourceManager.GetString("ErrorTitle_UserKeys_GetAllKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting key.
        /// </summary>
        public static string ErrorTitle_UserKeys_GetKey {
            get {
                return ResourceManager.GetString("ErrorTitle_UserKeys_GetKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while parsing key.
        /// </summary>
        public static string ErrorTitle_UserKeys_ParseKey {
            get {
                return ResourceManager.GetString("ErrorTitle_UserKeys_ParseKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while building configuration.
        /// </summary>
        public static string ErrorTitle_Wasm_BuildConfigurationAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_BuildConfigurationAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while checking file compatibility.
        /// </summary>
        public static string ErrorTitle_Wasm_CheckFileCompatibilityAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_CheckFileCompatibilityAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while deleting geozone.
        /// </summary>
        public static string ErrorTitle_Wasm_DeleteGeozoneAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_DeleteGeozoneAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while deleting geozones.
        /// </summary>
        public static string ErrorTitle_Wasm_DeleteGeozonesAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_DeleteGeozonesAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while exporting manual geofence.
        /// </summary>
        public static string ErrorTitle_Wasm_ExportManualGeofenceAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_ExportManualGeofenceAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting BLE device scenarios.
        /// </summary>
        public static string ErrorTitle_Wasm_GetBleDeviceScenarios {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetBleDeviceScenarios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting BLE IO items.
        /// </summary>
        public static string ErrorTitle_Wasm_GetBleIoItems {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetBleIoItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting a list of paired BLE devices.
        /// </summary>
        public static string ErrorTitle_Wasm_GetBlePairedDevices {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetBlePairedDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting block tooltip.
        /// </summary>
        public static string ErrorTitle_Wasm_GetBlockTooltipAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetBlockTooltipAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting Bluetooth devices.
        /// </summary>
        public static string ErrorTitle_Wasm_GetBluetoothDevicesAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetBluetoothDevicesAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting Bluetooth modal.
        /// </summary>
        public static string ErrorTitle_Wasm_GetBluetoothModalAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetBluetoothModalAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting Bluetooth preset.
        /// </summary>
        public static string ErrorTitle_Wasm_GetBluetoothPresetListAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetBluetoothPresetListAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting Bluetooth table.
        /// </summary>
        public static string ErrorTitle_Wasm_GetBluetoothTableAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetBluetoothTableAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting Bluetooth view.
        /// </summary>
        public static string ErrorTitle_Wasm_GetBluetoothViewAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetBluetoothViewAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting configuration to save.
        /// </summary>
        public static string ErrorTitle_Wasm_GetConfigurationToSaveAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetConfigurationToSaveAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting device guide.
        /// </summary>
        public static string ErrorTitle_Wasm_GetDeviceGuideAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetDeviceGuideAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting first available geozone.
        /// </summary>
        public static string ErrorTitle_Wasm_GetFirstAvailableGeozoneAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetFirstAvailableGeozoneAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting frame.
        /// </summary>
        public static string ErrorTitle_Wasm_GetFrameAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetFrameAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting frames.
        /// </summary>
        public static string ErrorTitle_Wasm_GetFramesAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetFramesAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting geo parameter tooltip.
        /// </summary>
        public static string ErrorTitle_Wasm_GetGeoParameterTooltipAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetGeoParameterTooltipAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting geozone.
        /// </summary>
        public static string ErrorTitle_Wasm_GetGeozoneAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetGeozoneAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting geozone table.
        /// </summary>
        public static string ErrorTitle_Wasm_GetGeozoneTableAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetGeozoneTableAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting IO values.
        /// </summary>
        public static string ErrorTitle_Wasm_GetIoValuesAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetIoValuesAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting menu item.
        /// </summary>
        public static string ErrorTitle_Wasm_GetMenuItemAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetMenuItemAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting modified parameters.
        /// </summary>
        public static string ErrorTitle_Wasm_GetModifiedParametersAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetModifiedParametersAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting parameter tooltip.
        /// </summary>
        public static string ErrorTitle_Wasm_GetParameterTooltipAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_GetParameterTooltipAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while importing geofence CSV.
        /// </summary>
        public static string ErrorTitle_Wasm_ImportGeofenceCsvAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_ImportGeofenceCsvAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while loading CSV for list configuration.
        /// </summary>
        public static string ErrorTitle_Wasm_LoadCsvForListConfigAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_LoadCsvForListConfigAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while loading parameters from file.
        /// </summary>
        public static string ErrorTitle_Wasm_LoadParametersFromFileAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_LoadParametersFromFileAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while pairing Bluetooth Low energy device.
        /// </summary>
        public static string ErrorTitle_Wasm_PairBleDevice {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_PairBleDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while recognizing device.
        /// </summary>
        public static string ErrorTitle_Wasm_RecognizeDeviceAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_RecognizeDeviceAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while removing sensor.
        /// </summary>
        public static string ErrorTitle_Wasm_RemoveSensorAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_RemoveSensorAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while resetting modified parameters.
        /// </summary>
        public static string ErrorTitle_Wasm_ResetModifiedParametersAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_ResetModifiedParametersAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while resetting parameters.
        /// </summary>
        public static string ErrorTitle_Wasm_ResetParametersAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_ResetParametersAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while saving Bluetooth preset.
        /// </summary>
        public static string ErrorTitle_Wasm_SaveBluetoothPresetAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_SaveBluetoothPresetAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while searching.
        /// </summary>
        public static string ErrorTitle_Wasm_SearchAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_SearchAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while searching for AVL IDs.
        /// </summary>
        public static string ErrorTitle_Wasm_SearchAvlIdsAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_SearchAvlIdsAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while setting dynamic features.
        /// </summary>
        public static string ErrorTitle_Wasm_SetDynamicFeaturesAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_SetDynamicFeaturesAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while setting guide step as completed.
        /// </summary>
        public static string ErrorTitle_Wasm_SetGuideStepAsCompletedAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_SetGuideStepAsCompletedAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while setting hardware info.
        /// </summary>
        public static string ErrorTitle_Wasm_SetHardwareInfoAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_SetHardwareInfoAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while setting language.
        /// </summary>
        public static string ErrorTitle_Wasm_SetLanguageAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_SetLanguageAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while testing visibilities.
        /// </summary>
        public static string ErrorTitle_Wasm_TestVisibilitiesAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_TestVisibilitiesAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while testing visibility.
        /// </summary>
        public static string ErrorTitle_Wasm_TestVisibilityAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_TestVisibilityAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while translating.
        /// </summary>
        public static string ErrorTitle_Wasm_TranslateAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_TranslateAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while unpairing Bluetooth Low energy device.
        /// </summary>
        public static string ErrorTitle_Wasm_UnpairBleDevice {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_UnpairBleDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating paired Bluetooth Low energy device.
        /// </summary>
        public static string ErrorTitle_Wasm_UpdatePairedBleDevice {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_UpdatePairedBleDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating parameter.
        /// </summary>
        public static string ErrorTitle_Wasm_UpdateParameterAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_UpdateParameterAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating parameters.
        /// </summary>
        public static string ErrorTitle_Wasm_UpdateParametersAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_UpdateParametersAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating sensor.
        /// </summary>
        public static string ErrorTitle_Wasm_UpdateSensorTableAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_UpdateSensorTableAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while validating parameter.
        /// </summary>
        public static string ErrorTitle_Wasm_ValidateParameterAsync {
            get {
                return ResourceManager.GetString("ErrorTitle_Wasm_ValidateParameterAsync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unexpected error.
        /// </summary>
        public static string ErrorUnexpected {
            get {
                return ResourceManager.GetString("ErrorUnexpected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while getting releases info.
        /// </summary>
        public static string ErrorWhenGettingReleasesInfo {
            get {
                return ResourceManager.GetString("ErrorWhenGettingReleasesInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while starting download.
        /// </summary>
        public static string ErrorWhileStartingDownload {
            get {
                return ResourceManager.GetString("ErrorWhileStartingDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The must be even length..
        /// </summary>
        public static string EvenLengthValidation {
            get {
                return ResourceManager.GetString("EvenLengthValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value must be {0} characters in length..
        /// </summary>
        public static string ExactLengthValidation {
            get {
                return ResourceManager.GetString("ExactLengthValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example.
        /// </summary>
        public static string Example {
            get {
                return ResourceManager.GetString("Example", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excelent Signal Strength.
        /// </summary>
        public static string ExcelentSignalStrength {
            get {
                return ResourceManager.GetString("ExcelentSignalStrength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excellent.
        /// </summary>
        public static string ExcellentSignal {
            get {
                return ResourceManager.GetString("ExcellentSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception info.
        /// </summary>
        public static string ExceptionInfo {
            get {
                return ResourceManager.GetString("ExceptionInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception info (Description).
        /// </summary>
        public static string ExceptionInfo__Description_ {
            get {
                return ResourceManager.GetString("ExceptionInfo (Description)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand menu.
        /// </summary>
        public static string ExpandMenu {
            get {
                return ResourceManager.GetString("ExpandMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expected 1 file in the request payload. Actual: {0} files..
        /// </summary>
        public static string Expected1FileInTheRequestPayloadActualFilesFmt0 {
            get {
                return ResourceManager.GetString("Expected1FileInTheRequestPayloadActualFilesFmt0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expected {0} file(s) in the request payload. Actual: {1} files..
        /// </summary>
        public static string ExpectedFileInTheRequestPayloadActualFilesFmt1 {
            get {
                return ResourceManager.GetString("ExpectedFileInTheRequestPayloadActualFilesFmt1", resourceCulture);
            }
        }
        
        public static string ExperimentalIdKey {
            get {
                return ResourceManager.GetString("ExperimentalIdKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Experimental Firmware has been correctly applied..
        /// </summary>
        public static string ExpFirmwareApplied {
            get {
                return ResourceManager.GetString("ExpFirmwareApplied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expiration.
        /// </summary>
        public static string Expiration {
            get {
                return ResourceManager.GetString("Expiration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expired.
        /// </summary>
        public static string Expired {
            get {
                return ResourceManager.GetString("Expired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export CSV.
        /// </summary>
        public static string ExportCSV {
            get {
                return ResourceManager.GetString("ExportCSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export current statuses.
        /// </summary>
        public static string ExportCurrentStatuses {
            get {
                return ResourceManager.GetString("ExportCurrentStatuses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exported.
        /// </summary>
        public static string Exported {
            get {
                return ResourceManager.GetString("Exported", resourceCulture);
            }
        }
    }
}
