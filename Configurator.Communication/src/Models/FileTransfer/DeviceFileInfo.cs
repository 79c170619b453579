/*
 * Holds a device file's name, its size and its Unix-seconds timestamp, and converts the timestamp
 * to local or UTC time.
 */
using System;

namespace Configurator.Communication.Models.FileTransfer
{
    public class DeviceFileInfo
    {
        public string FileName { get; set; } = string.Empty;
        public int TimeStamp { get; set; }
        public int FileSize { get; set; }

        public DeviceFileInfo(int timeStamp, int fileSize)
        {
            TimeStamp = timeStamp;
            FileSize = fileSize;
        }

        /// <summary>
        /// The file name is ignored here.
        /// </summary>
        public bool IsEmpty => TimeStamp == 0 && FileSize == 0;

        /// <summary>
        /// A TimeStamp of 0 gives the Unix epoch.
        /// </summary>
        public DateTime LocalTimeStamp => DateTimeOffset.FromUnixTimeSeconds(TimeStamp).LocalDateTime;
        public DateTime UtcTimeStamp => DateTimeOffset.FromUnixTimeSeconds(TimeStamp).UtcDateTime;
    }
}
