/*
 * Carries an outgoing file body for upload and turns chunk counts into percentage updates for an
 * optional callback.
 */
using Configurator.Messaging.Models;
using System;
using System.Threading.Tasks;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Brirenex.Files;

public class BrirenexFileUploadDialog : BrirenexFileDialog
{
    public override string DialogIdentifier => "BrirenexFileUploadDialog";

    public ReadOnlyMemory<byte> FileBody { get; }

    private readonly Func<UpdateStatus, Task>? _progressCallback;
    private int _percentageReported;

    public BrirenexFileUploadDialog(FileTransferParameters transferParams, ReadOnlyMemory<byte> fileBody, Func<UpdateStatus, Task>? progressCallback)
        : base(transferParams, fileBody.Length)
    {
        _progressCallback = progressCallback;
        this.FileBody = fileBody;
    }

    public void ReportProgress(int chunkNo)
    {
        if (_progressCallback == null)
        {
            return;
        }

        // Percent of chunks sent, rounded: chunk 1 of 3 gives 33 and chunk 2 gives 67. Only a rise
        // above the last reported value is published, and the callback task is not awaited.
        var percentage = (int)Math.Round(((decimal)(chunkNo * 100) / ChunksToSend));

        if (percentage <= _percentageReported)
        {
            return;
        }

        _ = _progressCallback(new UpdateStatus() { Percentage = percentage, Stage = UpdateStages.Installing });
        _percentageReported = percentage;
    }
}
