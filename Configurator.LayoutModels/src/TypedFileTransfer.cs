/*
 * File transfer tied to a file type, adding an item limit, wildcards and a list of data types that
 * each carry their own validation settings.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Configurator.LayoutModels.Enums;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels
{
    [DebuggerDisplay("Type={FileType} Name={FileName}")]
    public class TypedFileTransfer : FileTransfer
    {
        public FileType FileType { get; set; }
        public int MaxItemCount { get; set; }
        public string Wildcards { get; set; }
        public List<FileDataType> DataTypes { get; set; }
    }
}
