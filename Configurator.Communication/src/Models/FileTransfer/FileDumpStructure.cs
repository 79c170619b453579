/*
 * Holds file paths in a list that can be filled but not replaced.
 */
using System.Collections.Generic;

namespace Configurator.Communication.Models.FileTransfer
{
    public class FileDumpStructure
    {
        public List<FilePath> FilePaths { get; } = new List<FilePath>();
    }
}
