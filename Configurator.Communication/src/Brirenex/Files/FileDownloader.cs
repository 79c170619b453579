using System.Collections.Concurrent;
using Communication.Base;
using Configurator.Base;
using Google.Protobuf;
using Microsoft.Extensions.Logging;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Brirenex.Files;

/// <summary>
/// Receives a file body from the device in chunks, acknowledges every UnAckedBytes bytes and the
/// end, and checks the whole body against the negotiated CRC16. The device sends no more chunks
/// until the awaited acknowledgement arrives.
/// </summary>
public sealed class FileDownloader : IFileTransmitter
{
    private static readonly TimeSpan ChunkTimeout = TimeSpan.FromSeconds(45);
    private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();

    private readonly IDeviceLink _deviceLink;
    private readonly ConcurrentQueue<FileChunk> _buffer = new();

    public FileDownloader(IDeviceLink deviceLink)
    {
        _deviceLink = deviceLink;
    }

    /// <summary>
    /// Called from the receive side; only chunks are queued, so DownloadFile can read them on its
    /// own thread.
    /// </summary>
    public void ProcessFileData(FileChannelData data)
    {
        if (data.File == null)
        {
            return;
        }

        _buffer.Enqueue(data.File);
    }

    internal async Task DownloadFile(BrirenexFileDownloadDialog fileRequest, CancellationToken ct)
    {
        // The timeout restarts with every chunk, so only a stalled transfer times out.
        using var timeout = CancellationTokenSource.CreateLinkedTokenSource(ct);
        timeout.CancelAfter(ChunkTimeout);

        while (!fileRequest.IsDownloadCompleted)
        {
            if (!_buffer.TryDequeue(out var chunk))
            {
                try
                {
                    await Task.Delay(10, timeout.Token);
                }
                catch (OperationCanceledException)
                {
                    fileRequest.InteractionResult = ct.IsCancellationRequested
                        ? Shared.Web.Result.Fail("Download cancelled")
                        : Shared.Web.Result.Fail("Download chunk timeouted");
                    Log.LogWarning("{err}", fileRequest.InteractionResult.Error);
                    return;
                }

                continue;
            }

            fileRequest.AppendChunk(chunk);
            if (fileRequest.InteractionResult.IsFailure)
            {
                // Tells the device to stop sending.
                SendAck(fileRequest, FileStatus.StatusError);
                return;
            }

            timeout.CancelAfter(ChunkTimeout);

            if (fileRequest.IsDownloadCompleted && !fileRequest.SkipCrc &&
                Crc16.ComputeChecksum(fileRequest.FileBody) != fileRequest.ExpectedCrc)
            {
                fileRequest.InteractionResult = Shared.Web.Result.Fail($"Downloaded file CRC does not match {fileRequest.ExpectedCrc}");
                Log.LogWarning("{err}", fileRequest.InteractionResult.Error);
                SendAck(fileRequest, FileStatus.StatusCrcMismatch);
                return;
            }

            if (fileRequest.ShouldSendAck)
            {
                SendAck(fileRequest, FileStatus.StatusOk);
            }
        }
    }

    private void SendAck(BrirenexFileDownloadDialog fileRequest, FileStatus status)
    {
        var fileData = new FileChannelData
        {
            Ack = new FileDataAck
            {
                AckBytes = (ulong)fileRequest.Offset,
                Status = status
            }
        };

        var packet = BrirenexTransportProtocolHandler.CreateBrirenexPacket(
            fileRequest.BrirenexChannel,
            CommonFt.GetNextPacketSequenceNr(),
            BrirenexBits.None,
            fileData.ToByteArray());
        _deviceLink.Write(packet, 0, packet.Length);
        Log.LogDebug("Acked bytes: {AckBytes}, status {Status}", fileRequest.Offset, status);
    }
}
