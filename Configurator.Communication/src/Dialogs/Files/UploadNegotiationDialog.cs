/*
 * Negotiates a file upload by sending the type, an optional device path, the size, the CRC16 and
 * the preferred transfer parameters. On StatusOk, TransferParameters is replaced with the values
 * the device returned. A non-OK status becomes a failed result whose text is a localized message
 * for each known status. The two constructors differ only in FilePath, which is either empty or
 * given by the caller.
 */
using Configurator.Communication.Brirenex;
using Configurator.Shared.Web;
using Configurator.StaticResources;
using Microsoft.Extensions.Logging;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs.Files;

public class UploadNegotiationDialog : BrirenexDialogSingleResponse
{
    /// <summary>
    /// The initializer runs before either constructor body, so the request is built with these
    /// preferred values. After a successful reply the property points to the device's parameters
    /// instead of this object.
    /// </summary>
    public FileTransferParameters TransferParameters { get; private set; } = new()
    {
        ChunkSize = BrirenexConstants.PreferredFileTransferChunkSize,
        BytesAck = BrirenexConstants.PreferredFileTransferBytesBeforeAck
    };

    public UploadNegotiationDialog(FileType fileType, int fileSize, uint crc16Value) : base(RootResponse.ResponseOneofCase.FileUpload)
    {
        RequestMessage = new RootRequest
        {
            FileUpload = new FileUploadRequest
            {
                FileType = fileType,
                FilePath = string.Empty,
                FileInfo = new FileParameters
                {
                    FileSize = (ulong)fileSize,
                    FileCrc16 = crc16Value
                },
                TransferParams = TransferParameters
            }
        };
    }

    public UploadNegotiationDialog(FileType fileType, int fileSize, uint crc16Value, string filePath) : base(RootResponse.ResponseOneofCase.FileUpload)
    {
        RequestMessage = new RootRequest
        {
            FileUpload = new FileUploadRequest
            {
                FileType = fileType,
                FilePath = filePath,
                FileInfo = new FileParameters
                {
                    FileSize = (ulong)fileSize,
                    FileCrc16 = crc16Value
                },
                TransferParams = TransferParameters
            }
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        
        if(data.FileUpload.Status != FileStatus.StatusOk)
        {
            InteractionResult = Result.Fail(string.Format(Resources.DeviceReturnedErrorFmt0, GetFileStatusErrorMessage(data.FileUpload.Status) + '.'));
            return;
        }

        // Only reached on StatusOk; after a failure TransferParameters keeps the preferred
        // defaults.
        TransferParameters = data.FileUpload.TransferParams;
        Log.LogInformation($"Upload data{data.FileUpload.TransferParams}");
    }

    /// <summary>
    /// Maps four known statuses to resource strings; any other status is shown as its enum member
    /// name.
    /// </summary>
    private static string GetFileStatusErrorMessage(FileStatus fileStatus)
    {
        return fileStatus switch
        {
            FileStatus.StatusFileExists => Resources.DeviceFileStatus_FileExists,
            FileStatus.StatusFileNotFound => Resources.DeviceFileStatus_FileNotFound,
            FileStatus.StatusCrcMismatch => Resources.DeviceFileStatus_CrcMismatch,
            FileStatus.StatusOutOfMemory => Resources.DeviceFileStatus_OutOfMemory,
            _ => fileStatus.ToString()
        };
    }
}
