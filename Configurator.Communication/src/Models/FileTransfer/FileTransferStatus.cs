/*
 * Records which file out of how many a transfer is on, both set only through the constructor.
 */
namespace Configurator.Communication.Models.FileTransfer
{
    public class FileTransferStatus
    {
        public int CurrentFile { get; private set; }
        public int FilesCount { get; private set; }

        public FileTransferStatus(int currentFile, int filesCount)
        {
            CurrentFile = currentFile;
            FilesCount = filesCount;
        }
    }
}
