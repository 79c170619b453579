/*
 * Holds the IMEI and image source for an update, loading file bytes lazily and caching them.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Configurator.Firmware.Models
{
    public class UpdateParameters
    {
        private byte[] _fileData;

        public UpdateParameters(string imei, string filePath)
        {
            IMEI = imei;
            FilePath = filePath;
            // Computed once from a trimmed, case-insensitive .e.xim suffix, so "fw.E.XIM " gives
            // true; a null or empty path gives false.
            IsContainerImage = !string.IsNullOrEmpty(filePath) &&
                               filePath.Trim().EndsWith(".e.xim", StringComparison.OrdinalIgnoreCase);
        }

        public UpdateParameters(string imei, string fileName,
                                byte[] fileData)
            : this(imei, fileName)
        {
            // Here fileName becomes FilePath; when fileData is non-null the file is never read.
            _fileData = fileData;
        }

        public string FilePath { get; }

        public bool IsContainerImage { get; }

        public string IMEI { get; }

        /// <summary>
        /// With no data yet, the first call reads FilePath; later calls return the cached array
        /// wrapped without copying.
        /// </summary>
        public async Task<ReadOnlyMemory<byte>> GetFileDataAsync()
        {
            if (_fileData == null)
            {
                _fileData = await File.ReadAllBytesAsync(FilePath);
            }

            return _fileData.AsMemory();
        }
    }
}
