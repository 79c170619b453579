/*
 * Holds one user's persisted settings. The parameterless constructor has side effects: it creates
 * the Jalterex/DRALAVO/logs folders under the roaming application data folder, points
 * CaptureLogPath at the logs folder, and fills empty collections and the language "en".
 * System.Text.Json uses this constructor when loading, so reading a settings file also creates
 * those folders, and properties absent from the file keep these defaults.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Serialization;

namespace Configurator.Data.Settings
{
    public class UserSettings
    {
        public int SessionId { get; set; }
        public string CaptureLogPath { get; set; }
        public string ConfiguratorLogPath { get; set; }
        public List<DeviceSettings> DeviceSettings { get; set; }
        public HideOptions HideOptions { get; set; }
        public string SelectedLanguage { get; set; }
        public string DefaultFwSelected { get; set; }
        public string SelectedFw { get; set; }
        public ConcurrentDictionary<string, int> ChosenSpecs { get; set; }

        public UserSettings()
        {
            var localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var jalterexFolderPath = Path.Combine(localAppDataPath, "Jalterex");
            CreateDirectory(jalterexFolderPath);
            var dralavoPath = Path.Combine(jalterexFolderPath, "DRALAVO");
            CreateDirectory(dralavoPath);
            CaptureLogPath = Path.Combine(dralavoPath, "logs");
            CreateDirectory(CaptureLogPath);

            DeviceSettings = new List<DeviceSettings>();
            HideOptions = new HideOptions();
            SelectedLanguage = "en";
            // ConfiguratorLogPath and SelectedFw are not assigned and stay null.
            DefaultFwSelected = null;
            ChosenSpecs = new ConcurrentDictionary<string, int>();
        }

        /// <summary>
        /// Directory.CreateDirectory also succeeds on an existing folder; the check just skips the
        /// call.
        /// </summary>
        private static void CreateDirectory(string path)
        {
            if (Directory.Exists(path))
                return;

            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// The DeviceSettings list and ChosenSpecs show up as their type names here, not their
        /// contents.
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(SessionId)}: {SessionId}, {nameof(CaptureLogPath)}: {CaptureLogPath},{nameof(ConfiguratorLogPath)}: {ConfiguratorLogPath}, {nameof(DeviceSettings)}: {DeviceSettings}, {nameof(HideOptions)}: {HideOptions}, {nameof(SelectedLanguage)}: {SelectedLanguage}, {nameof(DefaultFwSelected)}: {DefaultFwSelected}, {nameof(SelectedFw)}: {SelectedFw}, {nameof(ChosenSpecs)}: {ChosenSpecs}";
        }
    }
}
