/*
 * Runs request/response dialogs with a device over an IDeviceLink and routes incoming payloads
 * back to the dialogs that wait for them. PerformDialog queues work items in a bounded channel.
 * StartCommunication starts three loops: one sends queued dialogs one at a time, one polls the
 * link and feeds received bytes to the protocol handler, and one expires timed-out or cancelled
 * in-flight dialogs every second. The protocol handler calls back into DispatchPayload, which
 * matches proto responses by request id, text responses in send order, and file-channel data to
 * the active transmitter. DisposeAsync stops the loops and cancels every dialog still queued or in
 * flight.
 */
using Communication.Base;
using Communication.Debug;
using Configurator.Base;
using Configurator.Communication.Brirenex.Files;
using Google.Protobuf;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text;
using System.Threading.Channels;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Brirenex;

public sealed class BrirenexCommunicator : IAsyncDisposable, IPayloadHandler
{
    private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();

    /// <summary>
    /// Capacity of the input channel; once this many dialogs wait unsent, TryWrite fails and
    /// PerformDialog rejects new ones instead of waiting.
    /// </summary>
    private const int MaxAcceptedDialogs = 300;
    /// <summary>
    /// Upper bound on bytes pulled from the link in one read iteration of ProcessPortOutput.
    /// </summary>
    private const int ReadBufferSize = 8192;

    /// <summary>
    /// Dialogs wait here until ProcessBuffer takes them, so sends to the device never overlap.
    /// </summary>
    private readonly Channel<RequestWorkItem> _inputBuffer = Channel.CreateBounded<RequestWorkItem>(
        new BoundedChannelOptions(capacity: MaxAcceptedDialogs)
        {
            SingleReader = true
        });

    /// <summary>
    /// In-flight proto dialogs keyed by request id, so a response on a proto channel finds its
    /// dialog whatever order replies arrive in.
    /// </summary>
    private readonly ConcurrentDictionary<uint, RequestWorkItem> _inprogressProtoItems = [];
    /// <summary>
    /// In-flight text dialogs; text replies carry no id, so each reply is paired with the oldest
    /// dialog here.
    /// </summary>
    private readonly ConcurrentQueue<RequestWorkItem> _inprogressTextItems = [];

    private readonly IDeviceLink _deviceLink;

    /// <summary>
    /// Reused on every iteration of ProcessPortOutput; the protocol handler only sees the slice
    /// filled by the current read.
    /// </summary>
    private readonly byte[] _readBuffer = new byte[ReadBufferSize];

    /// <summary>
    /// Non-null once StartCommunication has run, which is also what blocks a second start.
    /// </summary>
    private CancellationTokenSource? _stoppingCts;
    private Task? _inputProcessingTask;
    private Task? _outputProcessingTask;
    private Task? _timeoutedProcessingTask;

    private readonly BrirenexProtocolHandler _protocolHandler;
    /// <summary>
    /// Set only while ProcessFile runs an upload or download, so that file-channel data has a
    /// receiver; null otherwise.
    /// </summary>
    private IFileTransmitter? _fileTransmitter;

    /// <summary>
    /// Subscribing to Disposing ties this communicator's teardown to the link's, and the protocol
    /// handler gets this instance as the IPayloadHandler for decoded payloads.
    /// </summary>
    public BrirenexCommunicator(IDeviceLink deviceLink)
    {
        _deviceLink = deviceLink;
        _deviceLink.Disposing += OnDeviceLinkDisposing;
        _protocolHandler = new BrirenexProtocolHandler(BrirenexConstants.HandlerBufferSize, this);
    }

    private async void OnDeviceLinkDisposing(object? sender, EventArgs e)
    {
        // Unsubscribing first means a repeated Disposing event does not start disposal again.
        _deviceLink.Disposing -= OnDeviceLinkDisposing;
        await DisposeAsync();
    }

    public event EventHandler<DeviceEventArgs>? OnDeviceEvent;
    public event EventHandler<BrirenexMessageEventArgs>? OnBrirenexMessageEvent;

    /// <summary>
    /// Returns at once; the task completes when the dialog finishes, fails, times out or is
    /// cancelled. A full channel, or one completed by DisposeAsync, makes TryWrite return false,
    /// giving a failed result instead.
    /// </summary>
    public Task<Shared.Web.Result> PerformDialog(IBrirenexDialog request, CancellationToken ct)
    {
        var workItem = new RequestWorkItem(request, ct);

        if (_inputBuffer.Writer.TryWrite(workItem))
        {
            Log.LogDebug("Dialog {DialogName} accepted", request.DialogIdentifier);
            return workItem.CompletionTask;
        }

        return Task.FromResult(Shared.Web.Result.Fail("Buffer is full"));
    }

    public void StartCommunication()
    {
        // A second call does nothing; DisposeAsync does not reset the token source, so a disposed
        // communicator cannot be restarted.
        if (_stoppingCts is not null) return;

        _stoppingCts = new CancellationTokenSource();
        _inputProcessingTask = Task.Run(() => ProcessBuffer(_stoppingCts.Token), _stoppingCts.Token);
        _outputProcessingTask = Task.Run(() => ProcessPortOutput(_stoppingCts.Token), _stoppingCts.Token);
        _timeoutedProcessingTask = Task.Run(() => ProcessTimoutedItems(_stoppingCts.Token), _stoppingCts.Token);
    }

    /// <summary>
    /// Each item is handled fully, including a whole file transfer, before the next is read.
    /// WaitToReadAsync returning false means the writer was completed during disposal, which ends
    /// the loop.
    /// </summary>
    private async Task ProcessBuffer(CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            try
            {
                if (_inputBuffer.Reader.TryRead(out var workItem))
                {
                    await ProcessSingleWorkItem(workItem);
                    continue;
                }

                var couldRead = await _inputBuffer.Reader.WaitToReadAsync(ct);
                if (!couldRead)
                    break;
            }
            catch (OperationCanceledException)
            {
                break;
            }
        }
    }

    private async Task ProcessSingleWorkItem(RequestWorkItem item)
    {
        try
        {
            // A dialog cancelled while queued is dropped without being sent.
            if (item.Ct.IsCancellationRequested)
                return;

            if (!_deviceLink.IsOpen)
            {
                item.CompleteWithError($"{_deviceLink.LinkName} is closed");
                Log.LogWarning("{DeviceName} link is closed, {DialogName} failed",
                    _deviceLink.LinkName, item.Dialog.DialogIdentifier);
                return;
            }

            // The item may have waited in the queue behind other dialogs or a long file transfer,
            // so its timeout is checked again before sending.
            if (item.IsTimeouted())
            {
                item.CompleteWithTimeout($@"Dialog enqueued at {item.ProcessingStarted}, but timed out before sending to {_deviceLink.LinkName}");
                Log.LogWarning("Dialog {DialogName} enqueued at {TimeStarted}, but timed out before sending to {DeviceName}",
                    item.Dialog.DialogIdentifier, item.ProcessingStarted, _deviceLink.LinkName);
                return;
            }

            switch (item.Dialog.DialogType)
            {
                case DialogType.Message:
                    CreateMessageRequest(item);
                    break;
                case DialogType.Text:
                    CreateTextRequest(item);
                    break;
                case DialogType.File:
                    await ProcessFile(item);
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"{item.Dialog.DialogType} not supported");
            }
        }
        catch (TimeoutException timeoutEx)
        {
            Log.LogWarning("Timeout occured on dialog {DialogId} processing at {Port}: {Message}",
                item.Dialog.DialogIdentifier, _deviceLink.LinkName, timeoutEx.Message);
            item.CompleteWithTimeout(
                $"Timeout occured on dialog {item.Dialog.DialogIdentifier} processing at {_deviceLink.LinkName}: {timeoutEx.Message}");
        }
        catch (Exception ex)
        {
            Log.LogWarning(ex, "Error on dialog {DialogName} writing", item.Dialog.DialogIdentifier);
            item.CompleteWithException(ex);
        }
    }

    /// <summary>
    /// Text requests are written raw, without Brirenex packet framing.
    /// </summary>
    private void CreateTextRequest(RequestWorkItem workItem)
    {
        var request = workItem.Dialog.CreateRequest();
        _deviceLink.Write(request, 0, request.Length);

        // A dialog already complete after sending expects no reply and finishes immediately.
        if (workItem.Dialog.IsReceiveCompleted)
        {
            Log.LogDebug("Command {DialogName} sent to {DeviceName}", workItem.Dialog.DialogIdentifier, _deviceLink.LinkName);
            workItem.CompleteWithDialogResult();
            return;
        }


        // Queue order equals send order, which DispatchTextChannelResponse relies on when pairing
        // replies.
        _inprogressTextItems.Enqueue(workItem);

        Log.LogDebug("Dialog {DialogName} sent to {DeviceName}", workItem.Dialog.DialogIdentifier, _deviceLink.LinkName);
    }

    private void CreateMessageRequest(RequestWorkItem workItem)
    {
        var request = workItem.Dialog.CreateRequest();
        // The request is framed on the channel the dialog chooses.
        WriteBrirenexMessage(request, workItem.Dialog.BrirenexChannel);

        if (workItem.Dialog.IsReceiveCompleted)
        {
            Log.LogDebug("Command {DialogName} sent to {DeviceName}", workItem.Dialog.DialogIdentifier, _deviceLink.LinkName);
            workItem.CompleteWithDialogResult();
            return;
        }

        // Registered under its RequestId, the value the response carries back, so
        // DispatchProtoChannelResponse can find it.
        _inprogressProtoItems.TryAdd(workItem.Dialog.RequestId, workItem);

        Log.LogDebug("Dialog {DialogName} sent to {DeviceName}", workItem.Dialog.DialogIdentifier, _deviceLink.LinkName);
    }

    /// <summary>
    /// Runs inside the send loop, so no other dialog is sent until the transfer ends. The finally
    /// clears the transmitter whether the transfer succeeds, fails or throws.
    /// </summary>
    private async Task ProcessFile(RequestWorkItem fileItem)
    {
        try
        {
            switch (fileItem.Dialog)
            {
                case BrirenexFileUploadDialog uploadRequest:
                    var uploader = new FileUploader(_deviceLink);
                    _fileTransmitter = uploader;
                    await uploader.UploadFile(uploadRequest, fileItem.Ct);
                    fileItem.CompleteWithDialogResult();
                    // After an upload, every dialog that was queued during it is cancelled rather
                    // than sent.
                    DrainChannel();
                    return;
                case BrirenexFileDownloadDialog fileDownloadRequest:
                    var downloader = new FileDownloader(_deviceLink);
                    _fileTransmitter = downloader;

                    // The negotiation dialog bypasses the input channel: it is written directly
                    // and registered for response routing and for the timeout sweep, then awaited
                    // here while the send loop is blocked.
                    var negotiationDialog = new Dialogs.Files.DownloadNegotiationDialog(fileDownloadRequest.FilePath, fileDownloadRequest.FileType);
                    var negotiationItem = new RequestWorkItem(negotiationDialog, fileItem.Ct);

                    var request = negotiationDialog.CreateRequest();
                    WriteBrirenexMessage(request, negotiationDialog.BrirenexChannel);
                    _inprogressProtoItems.TryAdd(negotiationItem.Dialog.RequestId, negotiationItem);
                    Log.LogDebug("Dialog {DialogName} sent to {DeviceName}", negotiationItem.Dialog.DialogIdentifier, _deviceLink.LinkName);
                    await negotiationItem.CompletionTask;

                    // A failed negotiation passes its error and error type on to the download
                    // dialog, and the download is not attempted.
                    if (negotiationItem.Dialog.InteractionResult.IsFailure)
                    {
                        fileItem.CompleteWithError(negotiationItem.Dialog.InteractionResult.Error, negotiationItem.Dialog.InteractionResult.ErrorType);
                        return;
                    }

                    fileDownloadRequest.SetNegotiatedParams(negotiationDialog.DownloadInfo!);
                    await downloader.DownloadFile(fileDownloadRequest, fileItem.Ct);
                    fileItem.CompleteWithDialogResult();
                    return;
                default:
                    Log.LogWarning("Invalid dialog used");
                    fileItem.CompleteWithError("Invalid dialog used");
                    return;
            }
        }
        finally
        {
            _fileTransmitter = null;
            Log.LogDebug("Transmitter cleared");
        }
    }

    private void WriteBrirenexMessage(byte[] request, byte brirenexChannel)
    {
        // Requests larger than one packet's data limit are split into several packets written in
        // order; either way the whole message takes one new packet sequence number.
        if (request.Length > BrirenexBuffers.MaxAllowedBrirenexDataSize)
        {
            var controlPackets = BrirenexTransportProtocolHandler.CreateMultipartBrirenexPackets(
                brirenexChannel, CommonFt.GetNextPacketSequenceNr(), BrirenexBits.None, request);

            for (int i = 0; i < controlPackets.GetLength(0); i++)
            {
                _deviceLink.Write(controlPackets[i], 0, controlPackets[i].Length);
            }
        }
        else
        {
            var packet = BrirenexTransportProtocolHandler.CreateBrirenexPacket(
                brirenexChannel, CommonFt.GetNextPacketSequenceNr(), BrirenexBits.None, request);
            _deviceLink.Write(packet, 0, packet.Length);
        }
    }

    /// <summary>
    /// Polls every 25 ms while nothing is waiting. After a read error it tries to reopen a closed
    /// link and retries at once, otherwise it waits 25 ms; only cancellation ends the loop.
    /// </summary>
    private async Task ProcessPortOutput(CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            try
            {
                if (_deviceLink.BytesToRead > 0)
                {
                    // Example: with 20000 bytes waiting, this iteration reads at most 8192 and
                    // later iterations read the rest.
                    var bytesToRead = Math.Min(_readBuffer.Length, _deviceLink.BytesToRead);
                    var bytesRead = _deviceLink.Read(_readBuffer, 0, bytesToRead);
                    _protocolHandler.ReceiveBytes(_readBuffer.AsSpan()[..bytesRead]);
                }
                else
                {
                    await Task.Delay(TimeSpan.FromMilliseconds(25), ct);
                }
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception ex)
            {
                Log.LogWarning(ex, "Error on port reading");
                try
                {
                    if (!_deviceLink.IsOpen)
                    {
                        await _deviceLink.TryOpenLink(ct);
                        continue;
                    }

                    await Task.Delay(TimeSpan.FromMilliseconds(25), ct);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sweeps both in-flight collections about once a second; an error is logged and the sweep
    /// tries again after the delay.
    /// </summary>
    private async Task ProcessTimoutedItems(CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            try
            {
                RemoveOutdatedProtoDialogs();
                RemoveOutdatedTextDialogs();

                await Task.Delay(TimeSpan.FromSeconds(1), ct);
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception ex)
            {
                Log.LogError(ex, "Error on timeouted items processing");
                await Task.Delay(TimeSpan.FromSeconds(1), ct);
            }
        }
    }

    private void RemoveOutdatedProtoDialogs()
    {
        // Takes a snapshot of matching items first, then completes and removes each one.
        var itemsToRemove = _inprogressProtoItems
            .Values
            .Where(wh => wh.IsTimeouted() || wh.Ct.IsCancellationRequested)
            .ToArray();

        foreach (var item in itemsToRemove)
        {
            // Cancelled items are only logged and removed here; timed-out ones are completed with
            // a timeout result.
            if (!item.Ct.IsCancellationRequested)
            {
                item.CompleteWithTimeout(
                    $@"Dialog {item.Dialog.DialogIdentifier} enqueued at {item.ProcessingStarted}, but timed out before received response from {_deviceLink.LinkName}");
                Log.LogWarning(
                    "Dialog {DialogName} enqueued at {TimeStarted}, but timed out before received response from {DeviceName}",
                    item.Dialog.DialogIdentifier, item.ProcessingStarted, _deviceLink.LinkName);
            }
            else
            {
                Log.LogWarning("Dialog {DialogName} cancelled at {DeviceName}", item.Dialog.DialogIdentifier, _deviceLink.LinkName);
            }

            _inprogressProtoItems.TryRemove(item.Dialog.RequestId, out _);
        }
    }

    /// <summary>
    /// Only the head of the queue is examined, and the sweep stops at the first live item, so an
    /// expired item behind a live one stays until every item ahead of it is answered or expires.
    /// </summary>
    private void RemoveOutdatedTextDialogs()
    {
        while (_inprogressTextItems.TryPeek(out var peekItem))
        {
            if (!(peekItem.Ct.IsCancellationRequested || peekItem.IsTimeouted()))
                break;

            if (!_inprogressTextItems.TryDequeue(out var expiredItem))
                break;

            if (!expiredItem.Ct.IsCancellationRequested)
            {
                expiredItem.CompleteWithTimeout(
                    $@"Dialog {expiredItem.Dialog.DialogIdentifier} enqueued at {expiredItem.ProcessingStarted}, but timed out before received response from {_deviceLink.LinkName}");
                Log.LogWarning(
                    "Dialog {DialogName} enqueued at {StartTime}, but timed out before received response from {DeviceName}",
                    expiredItem.Dialog.DialogIdentifier, expiredItem.ProcessingStarted, _deviceLink.LinkName);
            }
            else
            {
                Log.LogWarning("Dialog {DialogName} cancelled at {DeviceName}",
                    expiredItem.Dialog.DialogIdentifier, _deviceLink.LinkName);
            }
        }
    }

    /// <summary>
    /// Order matters: cancel the loops' token, complete the channel and cancel dialogs still
    /// waiting in it, await the three loops with errors logged, then cancel in-flight dialogs so
    /// that none is left pending.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        _deviceLink.Disposing -= OnDeviceLinkDisposing;
        _stoppingCts?.Cancel();

        // Mark channel as completed so no new dialogs can be written after drain.
        if (_inputBuffer.Writer.TryComplete())
        {
            DrainChannel();
        }

        await Task.WhenAll(
            LoggedAwait(_timeoutedProcessingTask),
            LoggedAwait(_inputProcessingTask),
            LoggedAwait(_outputProcessingTask));

        DrainInprogressBuffers();

        _stoppingCts?.Dispose();
    }

    /// <summary>
    /// A null task means the loop never started; exceptions are logged so that one failing loop
    /// does not stop disposal from awaiting the others.
    /// </summary>
    private static async Task LoggedAwait(Task? task)
    {
        if (task is null)
            return;

        try
        {
            await task;
        }
        catch (Exception ex)
        {
            Log.LogError(ex, "Error on awaiting task");
        }
    }

    private void DrainChannel()
    {
        while (_inputBuffer.Reader.TryRead(out var workItem))
        {
            // TrySetCanceled leaves an item that has already completed unchanged.
            workItem.TrySetCanceled();
        }
    }

    /// <summary>
    /// Items are cancelled but stay in their collections.
    /// </summary>
    private void DrainInprogressBuffers()
    {
        foreach (var item in _inprogressProtoItems.Values.Concat(_inprogressTextItems))
        {
            item.TrySetCanceled();
        }
    }

    /// <summary>
    /// Called by the protocol handler for each decoded payload. Exceptions, including proto parse
    /// errors rethrown below, are logged here and do not reach the receive loop.
    /// </summary>
    public void DispatchPayload(byte channel, ReadOnlySpan<byte> payloadBytes)
    {
        try
        {
            switch (channel)
            {
                case (byte)BRIRENEXChannel.Cmd:
                    {
                        // A span cannot be captured by the trace lambda or outlive this call, so
                        // one array copy serves both the log and the subscribers.
                        var msgCopy = payloadBytes.ToArray();
                        Log.LogTrace(() => $"Received text message: {Encoding.ASCII.GetString(msgCopy)}");
                        OnBrirenexMessageEvent?.Invoke(this, new BrirenexMessageEventArgs
                        {
                            Message = msgCopy,
                            Channel = channel
                        });
                        break;
                    }
                case (byte)BRIRENEXChannel.PbCmd:
                case (byte)BRIRENEXChannel.PbFactoryCmd:
                    DispatchProtoChannelResponse(payloadBytes);
                    break;
                case (byte)BRIRENEXChannel.PbFileTransfer:
                    DispatchFileData(payloadBytes);
                    break;
                // Bytes that arrived outside Brirenex framing are treated as replies to text
                // dialogs.
                case BrirenexProtocolHandler.UnframedTextChannel:
                    DispatchTextChannelResponse(payloadBytes);
                    break;
                case (byte)BRIRENEXChannel.PbEvents:
                    // Device events are parsed from protobuf and raised to subscribers; no dialog
                    // is involved.
                    var deviceEvent = Jalterex.Brirenex.ProtoMessages.Event.Parser.ParseFrom(payloadBytes);
                    OnDeviceEvent?.Invoke(this, new DeviceEventArgs(deviceEvent));
                    break;
                // Payloads on any other channel go to subscribers as a raw copy.
                default:
                    OnBrirenexMessageEvent?.Invoke(this, new BrirenexMessageEventArgs
                    {
                        Message = payloadBytes.ToArray(),
                        Channel = channel
                    });
                    break;
            }
        }
        catch (Exception ex)
        {
            Log.LogError(ex, "Error on payload dispatch");
        }
    }

    private void DispatchFileData(ReadOnlySpan<byte> payloadBytes)
    {
        // File data that arrives with no transfer running is dropped with a warning.
        if (_fileTransmitter is null)
        {
            Log.LogWarning("Received file data, but no active uploads exists");
            return;
        }

        var fileData = Jalterex.Brirenex.ProtoMessages.FileChannelData.Parser.ParseFrom(payloadBytes);
        _fileTransmitter.ProcessFileData(fileData);
    }

    private void DispatchProtoChannelResponse(ReadOnlySpan<byte> payloadBytes)
    {
        RootResponse response;
        try
        {
            response = RootResponse.Parser.ParseFrom(payloadBytes);
        }
        catch (Exception parseEx)
        {
            // The payload is logged as hex and handed to ProtoDebugger before the exception is
            // rethrown to DispatchPayload.
            Log.LogError(parseEx, "An error has occurred while parsing response message. Payload: {Payload}", BitConverter.ToString(payloadBytes.ToArray()));
            ProtoDebugger.Debug(payloadBytes.ToArray(), RootResponse.Descriptor);
            throw;
        }


        // Ids with no entry, for example dialogs already removed by the timeout sweep, are
        // ignored.
        if (!_inprogressProtoItems.TryGetValue(response.RequestId, out var inprogress))
        {
            Log.LogWarning("Request id {RequestId} work item not found", response.RequestId);
            return;
        }

        // A cancelled dialog is removed from the map, but it still receives this response below.
        if (inprogress.Ct.IsCancellationRequested)
        {
            _inprogressProtoItems.TryRemove(response.RequestId, out _);
        }

        inprogress.Dialog.WriteResponse(response);

        // Dialogs that need several responses stay registered until one of them sets
        // IsReceiveCompleted.
        if (inprogress.Dialog.IsReceiveCompleted)
        {
            inprogress.CompleteWithDialogResult();
            _inprogressProtoItems.TryRemove(response.RequestId, out _);
            Log.LogDebug("Dialog {DialogName} finished in {ElapsedTimeMs}", inprogress.Dialog.DialogIdentifier,
                inprogress.GetElapsedTime().TotalMilliseconds);
        }
    }

    private void DispatchTextChannelResponse(ReadOnlySpan<byte> payloadBytes)
    {
        // Pairs the reply with the oldest in-flight text dialog; a reply with no dialog waiting is
        // logged and dropped.
        if (!_inprogressTextItems.TryDequeue(out var inprogress))
        {
            Log.LogWarning("Received text response {Payload}, but no in-progress dialog found",
                Encoding.ASCII.GetString(payloadBytes));
            return;
        }

        // A cancelled head dialog is still dequeued, so it consumes this reply without being
        // completed.
        if (inprogress.Ct.IsCancellationRequested)
            return;

        inprogress.Dialog.WriteResponse(payloadBytes.ToArray());

        inprogress.CompleteWithDialogResult();
        Log.LogDebug("Dialog {DialogName} finished in {ElapsedTimeMs}", inprogress.Dialog.DialogIdentifier,
            inprogress.GetElapsedTime().TotalMilliseconds);
    }
}
