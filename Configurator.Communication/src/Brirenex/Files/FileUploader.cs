/*
 * Sends an upload dialog's file body to the device as sequential chunk packets and checks device
 * acknowledgements at each threshold. Acks arrive separately through ProcessFileData into a
 * concurrent queue. After writing enough bytes, UploadFile drains that queue through
 * GetMostSevereFileAck. It stops on a timeout, a cancellation or a non-OK status, and records the
 * outcome in the dialog's InteractionResult.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Configurator.Base;
using Communication.Base;
using Google.Protobuf;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Brirenex.Files;

public sealed class FileUploader : IFileTransmitter
{
    private readonly IDeviceLink _deviceLink;
    private readonly ConcurrentQueue<FileDataAck> _buffer = new();

    private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();

    public FileUploader(IDeviceLink deviceLink)
    {
        _deviceLink = deviceLink;
    }

    /// <summary>
    /// Only acknowledgement messages are queued; any other file-channel data is ignored here.
    /// </summary>
    public void ProcessFileData(FileChannelData data)
    {
        if (data.Ack == null)
        {
            return; // Chunk write acknowledgement comes in periodic messages after certain amount of bytes.
        }

        Log.LogDebug($"Acked bytes: {data.Ack.AckBytes}");
        _buffer.Enqueue(data.Ack);
    }

    /// <summary>
    /// Polls the queue every 25 ms for up to 45 seconds. It stops once at least one ack has arrived
    /// and the queue is empty, then returns the ack with the highest Status value. A timeout or
    /// cancellation returns null, either through the caught exception or because MaxBy over an
    /// empty list yields null.
    /// </summary>
    private async Task<FileDataAck?> GetMostSevereFileAck(CancellationToken ct)
    {
        var receivedAcks = new List<FileDataAck>();
        using var cancellation = CancellationTokenSource.CreateLinkedTokenSource(ct);
        cancellation.CancelAfter(TimeSpan.FromSeconds(45));

        try
        {
            while (!cancellation.Token.IsCancellationRequested)
            {
                if (_buffer.TryDequeue(out var ack))
                {
                    receivedAcks.Add(ack);
                }

                // Wait until acks' queue stabilizes and no more acks are coming
                if (_buffer.IsEmpty && receivedAcks.Count > 0)
                {
                    break;
                }

                await Task.Delay(25, cancellation.Token);
            }

            return receivedAcks.MaxBy(b => b.Status);
        }
        catch (OperationCanceledException)
        {
            return null;
        }
    }

    internal async Task UploadFile(BrirenexFileUploadDialog fileRequest, CancellationToken ct)
    {
        var remainingBytes = fileRequest.FileBody.Length;

        var offset = 0;

        // Byte offset at which the next acknowledgement is awaited; it moves forward by the
        // threshold after each OK ack.
        var nextAck = (int)fileRequest.UnAckedBytes;
        var chunkNo = 0;
        while (offset < fileRequest.FileBody.Length && !ct.IsCancellationRequested)
        {
            chunkNo++;

            var chunkLength = Math.Min((int)fileRequest.ChunkSize, remainingBytes);

            // Example: 2500 bytes, chunk size 1000, threshold 2000. The loop sends 0–1000, then
            // 1000–2000 and waits for an ack, with the next one due at 4000. It then sends
            // 2000–2500 and waits again because no bytes remain.
            var chunk = ByteString.CopyFrom(fileRequest.FileBody.Span[offset..(offset + chunkLength)]);

            var fileData = new FileChannelData
            {
                File = new FileChunk
                {
                    Payload = chunk,
                    PayloadOffset = (ulong)offset
                }
            };

            var packet = BrirenexTransportProtocolHandler.CreateBrirenexPacket(
                fileRequest.BrirenexChannel,
                CommonFt.GetNextPacketSequenceNr(),
                BrirenexBits.None,
                fileData.ToByteArray());
            _deviceLink.Write(packet, 0, packet.Length);

            Log.LogDebug($"Chunk No {chunkNo}, bytes transferred {packet.Length}");

            fileRequest.ReportProgress(chunkNo);

            // A cancellation during this pause throws OperationCanceledException out of the method
            // instead of setting a failed result.
            await Task.Delay(10, ct);

            offset += chunkLength;
            remainingBytes -= chunkLength;

            if (offset >= nextAck || remainingBytes == 0)
            {
                FileDataAck? fileAck = await GetMostSevereFileAck(ct);

                if (fileAck == null)
                {
                    // A null ack means the wait ended without any ack, and the token decides
                    // whether it is reported as a cancellation or a timeout.
                    fileRequest.InteractionResult = ct.IsCancellationRequested
                        ? Shared.Web.Result.Fail("Upload cancelled")
                        : Shared.Web.Result.Fail("Upload acknowledgement timeouted");
                    Log.LogWarning("{err}", fileRequest.InteractionResult.Error);
                    break;
                }

                if (fileAck.Status != FileStatus.StatusOk)
                {
                    fileRequest.InteractionResult = Shared.Web.Result.Fail($"Received upload error. Status:{fileAck.Status}, Error code:{fileAck.Error}, Message:{fileAck.ErrMsg}");
                    Log.LogWarning(fileRequest.InteractionResult.Error);
                    break;
                }

                nextAck += (int)fileRequest.UnAckedBytes;

                Log.LogDebug($"next ack {nextAck}");
            }
        }
    }
}
