/*
 * Holds the shared state of a transfer on the file-transfer channel: chunk size, acknowledgement
 * threshold, chunk count, CRC flag and the running result. The upload and download subclasses set
 * these either at construction or later through SetTransmissionParams. The conventional request
 * and response members are stubbed, because file data travels as raw chunks instead.
 */
using System;
using System.IO;
using Configurator.Shared.Web;
using Google.Protobuf;
using Microsoft.Extensions.Logging;
using Result = Configurator.Shared.Web.Result;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Brirenex.Files;

public class BrirenexFileDialog : IBrirenexDialog
{
    /// <summary>
    /// Starts as success, and SetError replaces it only once, so the first recorded error is the
    /// one kept.
    /// </summary>
    public Result InteractionResult { get; set; } = Result.Ok();

    public DialogType DialogType => DialogType.File;

    public byte BrirenexChannel => (byte)BRIRENEXChannel.PbFileTransfer;

    public int TimeoutMs => 10 * 60 * 1000; // 10 minutes

    public virtual string DialogIdentifier => "BrirenexFileDialog";

    public ulong ChunkSize { get; private set; }

    public ulong UnAckedBytes { get; private set; }

    protected int ChunksToSend { get; private set; }

    public bool SkipCrc { get; private set; }

    public bool IsReceiveCompleted => false;

    public uint RequestId => 0;

    protected BrirenexFileDialog(FileTransferParameters transferParams, int fileBodyLength)
    {
        SetTransmissionParams(transferParams, fileBodyLength);
    }

    /// <summary>
    /// Leaves the transfer parameters unset so a subclass can fill them in after they are
    /// negotiated.
    /// </summary>
    protected BrirenexFileDialog()
    {
    }

    public byte[] CreateRequest() => Array.Empty<byte>();

    /// <summary>
    /// Throws ArgumentException for a zero chunk size or a zero acknowledgement threshold, and
    /// ChunkSize is already assigned before the second check. ChunksToSend rounds up: 2500 bytes at
    /// a chunk size of 1000 gives 3.
    /// </summary>
    protected void SetTransmissionParams(FileTransferParameters transferParams, int fileBodyLength)
    {
        if (transferParams.ChunkSize <= 0)
        {
            throw new ArgumentException($"Invalid chunk size {transferParams.ChunkSize}");
        }

        ChunkSize = transferParams.ChunkSize;

        if (transferParams.BytesAck <= 0)
        {
            throw new ArgumentException($"Invalid acknowledgement threshold {transferParams.BytesAck}");
        }

        UnAckedBytes = transferParams.BytesAck;
        ChunksToSend = (int)Math.Ceiling((decimal)fileBodyLength / ChunkSize);
        SkipCrc = transferParams.SkipCrc;
    }

    public void WriteResponse(RootResponse data)
    {
        throw new NotSupportedException("File transmission do not use conventional messages");
    }

    public void WriteResponse(byte[] data)
    {
        throw new NotSupportedException("File transmission do not use conventional messages");
    }

    public void SetError(string errorMessage)
    {
        if (InteractionResult.IsSuccess)
        {
            InteractionResult =
                Result.Fail(errorMessage);
        }
    }
}
