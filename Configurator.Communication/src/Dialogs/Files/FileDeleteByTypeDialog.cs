/*
 * Asks the device to delete every file of one type and waits up to 10 seconds for the reply. The
 * interaction fails, naming the type and the returned status, unless the device reports StatusOk.
 */
using Configurator.Communication.Brirenex;
using Configurator.Shared.Web;
using Configurator.StaticResources;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs.Files;

public class FileDeleteByTypeDialog : BrirenexDialogSingleResponse
{
    /// <summary>
    /// Kept only so the failure message can name the type that was requested.
    /// </summary>
    private readonly FileType _fileType;

    public FileDeleteByTypeDialog(FileType fileType) : base(RootResponse.ResponseOneofCase.FileDelete)
    {
        _fileType = fileType;

        RequestMessage = new RootRequest
        {
            FileDelete = new FileDeleteByTypeRequest
            {
                FileType = fileType
            }
        };
    }

    public override int TimeoutMs => 10000;

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        
        if(data.FileDelete.Status == FileStatus.StatusOk)
        {
            return;
        }

        InteractionResult = Result.Fail(string.Format(Resources.DeviceFileDeleteByTypeErrorFmt, _fileType, data.FileDelete.Status));
    }
}
