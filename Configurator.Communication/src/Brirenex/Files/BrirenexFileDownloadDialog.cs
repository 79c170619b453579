/*
 * Collects a file sent by the device, chunk by chunk, into a buffer allocated up front.
 * SetNegotiatedParams must run first: it sets the transfer parameters, the expected CRC and a
 * buffer sized to the file. After that, AppendChunk places chunks strictly in order and advances
 * Offset, while ShouldSendAck and IsDownloadCompleted tell the caller when to acknowledge. An
 * optional callback receives progress for each chunk.
 */
using System;
using System.IO;
using System.Threading;
using Configurator.Base;
using Configurator.Communication.Models.FileTransfer;
using Configurator.Shared.Web;
using Google.Protobuf;
using Microsoft.Extensions.Logging;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Brirenex.Files;

public class BrirenexFileDownloadDialog : BrirenexFileDialog
{
    private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();

    public uint ExpectedCrc { get; private set; }
    public byte[] FileBody { get; private set; } = Array.Empty<byte>();
    public int Offset { get; private set; }

    public string FilePath { get; }

    public FileType FileType { get; init; }

    /// <summary>
    /// True when Offset lands exactly on a multiple of the threshold, or at the end. With a
    /// threshold of 2000, offsets 2000 and 4000 ask for an ack, but 2500 does not unless it is the
    /// file length.
    /// </summary>
    public bool ShouldSendAck => (Offset != 0 && Offset % (int)UnAckedBytes == 0) || IsDownloadCompleted;
    public override string DialogIdentifier => "BrirenexFileDownloadDialog";
    /// <summary>
    /// Before SetNegotiatedParams both values are zero, so this reads true; check it only after
    /// negotiation.
    /// </summary>
    public bool IsDownloadCompleted => Offset == FileBody.Length;

    private readonly FileChunkTransferStatusDelegate? _progressCallback;
    private int _chunkNo;

    public BrirenexFileDownloadDialog(string filePath, FileType fileType, FileChunkTransferStatusDelegate? progressCallback)
    {
        // Only ByPath files require a path; other file types may pass an empty one.
        if (string.IsNullOrWhiteSpace(filePath) && fileType == FileType.ByPath)
        {
            throw new ArgumentException("Invalid file path " + filePath, nameof(filePath));
        }

        FilePath = filePath;
        FileType = fileType;
        _progressCallback = progressCallback;
    }

    public BrirenexFileDownloadDialog(string filePath, FileChunkTransferStatusDelegate progressCallback)
        : this(filePath, FileType.ByPath, progressCallback)
    {
    }

    private void ReportProgress(int chunkNo)
    {
        if (_progressCallback == null)
        {
            return;
        }

        // The returned task is discarded, so progress reporting does not hold up chunk handling.
        _ = _progressCallback(new FileChunkTransferStatus(chunkNo, this.ChunksToSend), CancellationToken.None);
    }

    public void AppendChunk(FileChunk chunk)
    {
        // The counter advances and progress is reported for every received chunk, including chunks
        // rejected below.
        _chunkNo++;
        this.ReportProgress(_chunkNo);

        Log.LogInformation($"Received file chunk with offset {chunk.PayloadOffset}. chunk length {chunk.Payload.Length}");

        // A chunk that is out of order or would overflow the buffer is dropped. Offset stays where
        // it was, and InteractionResult is overwritten with the failure.
        if ((long)chunk.PayloadOffset != this.Offset)
        {
            InteractionResult = Shared.Web.Result.Fail($"Expected offset is {Offset}, but receieved {chunk.PayloadOffset}");
            Log.LogWarning(this.InteractionResult.Error);
            return;
        }

        if (chunk.Payload.Length > this.FileBody.Length - this.Offset)
        {
            InteractionResult = Shared.Web.Result.Fail($"Chunk of {chunk.Payload.Length} bytes at offset {Offset} exceeds file size {FileBody.Length}");
            Log.LogWarning(this.InteractionResult.Error);
            return;
        }

        chunk.Payload.CopyTo(this.FileBody, this.Offset);
        this.Offset += chunk.Payload.Length;
    }

    public void SetNegotiatedParams(FileDownloadResponse downloadInfo)
    {
        // Sizes above Array.MaxLength are rejected first, so the casts to int below keep the
        // value.
        if (downloadInfo.FileInfo.FileSize > (uint)Array.MaxLength)
        {
            throw new ArgumentException($"Invalid file size {downloadInfo.FileInfo.FileSize}");
        }

        SetTransmissionParams(downloadInfo.TransferParams, (int)downloadInfo.FileInfo.FileSize);
        ExpectedCrc = downloadInfo.FileInfo.FileCrc16;
        FileBody = new byte[(int)downloadInfo.FileInfo.FileSize];
    }
}
