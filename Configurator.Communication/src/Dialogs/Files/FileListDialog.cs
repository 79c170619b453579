/*
 * Requests the list of device files of one type and exposes the FileList part of the reply
 * unchanged. FileList stays null until a response has been handled, and no status is checked here.
 */
using Configurator.Communication.Brirenex;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs.Files;

public class FileListDialog : BrirenexDialogSingleResponse
{
    public FileListDialog(FileType fileType) : base(RootResponse.ResponseOneofCase.FileList)
    {
        RequestMessage = new RootRequest
        {
            FileList = new FileListByTypeRequest
            {
                FileType = fileType
            }
        };
    }

    public FileListByTypeResponse FileList { get; private set; }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        
        FileList = data.FileList;
    }
}
