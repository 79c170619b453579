/*
 * Component describing a transferable file: its path, transfer type, supported formats and file
 * name, and whether deleting it is allowed.
 */
using System.Diagnostics;
using Configurator.LayoutModels.Enums;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels
{
    [DebuggerDisplay("Name={FileName}")]
    public class FileTransfer : Component
    {
        public string Path { get; set; }
        public bool AllowDelete { get; set; }
        public TransferTypes TransferType { get; set; }
        public string SupportedFormats { get; set; }
        
        // ReSharper disable once InconsistentNaming
        public string FileName { get; set; } = string.Empty;
        
    }
}
