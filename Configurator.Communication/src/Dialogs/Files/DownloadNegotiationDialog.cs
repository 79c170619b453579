/*
 * Asks the device to start a file download, offering the preferred chunk size and
 * bytes-before-ack. The device's reply is kept in DownloadInfo only when it reports StatusOk with
 * a FileInfo and a positive file size. Any other reply leaves DownloadInfo null and sets a failed
 * InteractionResult.
 */
using Configurator.Communication.Brirenex;
using Configurator.Shared.Web;
using Microsoft.Extensions.Logging;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs.Files;

public class DownloadNegotiationDialog : BrirenexDialogSingleResponse
{
    public DownloadNegotiationDialog(string filePathOnDevice, FileType fileType) : base(RootResponse.ResponseOneofCase.FileDownload)
    {
        RequestMessage = new RootRequest
        {
            FileDownload = new FileDownloadRequest
            {
                FileType = fileType,
                FilePath = filePathOnDevice,
                TransferParams = new FileTransferParameters
                {
                    ChunkSize = BrirenexConstants.PreferredFileTransferChunkSize,
                    BytesAck = BrirenexConstants.PreferredFileTransferBytesBeforeAck
                }
            }
        };
    }

    public FileDownloadResponse DownloadInfo { get; private set; }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;

        if(data.FileDownload.Status != FileStatus.StatusOk)
        {
            InteractionResult = Result.Fail($"File download responded with {data.FileDownload.Status}");
            return;
        }

        // A missing FileInfo and a zero size both fail here. With FileInfo null,
        // FileInfo?.FileSize is null and null == 0 is false, so the error type is None; a FileInfo
        // with size 0 gives EmptyFile.
        if(data.FileDownload.FileInfo is null ||
           data.FileDownload.FileInfo.FileSize <= 0)
        {
            // Separated to add separate error codes for files that do not exist vs files that are empty
            var error = data.FileDownload.FileInfo?.FileSize == 0 ? ErrorType.EmptyFile : ErrorType.None;
            InteractionResult = Result.Fail($"Device responded with status OK, but reported file size {data.FileDownload.FileInfo?.FileSize}.", errorType: error);
            return;
        }

        // Stored only after both checks pass, so a non-null DownloadInfo has StatusOk and a
        // positive FileSize.
        DownloadInfo = data.FileDownload;

        Log.LogInformation("Download data: {data}", MessageSanitizer.Format(data.FileDownload));
    }
}
