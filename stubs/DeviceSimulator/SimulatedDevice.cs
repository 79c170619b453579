// Stand-in for a real device: a simulated device at one port. It reads the app's bytes with the
// project's own Brirenex deframer, answers with the project's framing and protobuf messages, and
// keeps its state (parameters, keys, SIMs, files, log filters, certificates, pins, debug log, the
// firmware and DTB it runs) across links; unsaved changes are lost when it reboots.
using System.Buffers.Binary;
using System.Diagnostics;
using System.Text;
using System.Threading.Channels;
using Configurator.Communication;
using Configurator.Communication.Brirenex;
using Google.Protobuf;
using Jalterex.Brirenex.ProtoMessages;

namespace DeviceSimulator;

public sealed partial class SimulatedDevice
{
    private const byte TerminalChannel = 1;
    private const byte FileChannel = 3;
    private const byte EventChannel = 6;
    private const string InfoRequest = "BRIRENEX :cfg_info:?";
    private const ulong MaxChunkSize = 1024;
    private static readonly TimeSpan AckTimeout = TimeSpan.FromSeconds(45);

    private readonly object _gate = new();
    private readonly SimulatedDeviceOptions _options;
    private readonly Dictionary<InMemoryDeviceLink, Session> _sessions = [];
    private readonly Channel<(Session Session, byte[] Bytes)> _received = Channel.CreateUnbounded<(Session, byte[])>();
    private readonly Stopwatch _uptime = Stopwatch.StartNew();
    private readonly Dictionary<string, (FileType Type, byte[] Content)> _files = [];
    private int _sequence;
    private bool _isUp = true;
    private bool _eventsEnabled;
    private string _firmwareVersion;
    private string _dtbVersion;

    public SimulatedDevice(string port, SimulatedDeviceOptions options)
    {
        Port = port;
        _options = options;
        _firmwareVersion = options.FirmwareVersion;
        _dtbVersion = options.DtbVersion;
        InitState();
        _ = Task.Run(ProcessReceivedAsync);
    }

    public string Port { get; }

    public bool IsUp
    {
        get { lock (_gate) return _isUp; }
    }

    internal bool TryAttach(InMemoryDeviceLink link)
    {
        lock (_gate)
        {
            if (!_isUp) return false;
            link.Open();
            if (!link.IsOpen) return false;
            _sessions[link] = new Session(this, link);
            return true;
        }
    }

    internal void Detach(InMemoryDeviceLink link)
    {
        lock (_gate) _sessions.Remove(link);
    }

    internal void Receive(InMemoryDeviceLink link, byte[] bytes)
    {
        lock (_gate)
        {
            if (_sessions.TryGetValue(link, out var session))
                _received.Writer.TryWrite((session, bytes));
        }
    }

    /// <summary>
    /// One request at a time, a little after it was written, as a device answers.
    /// </summary>
    private async Task ProcessReceivedAsync()
    {
        await foreach (var (session, bytes) in _received.Reader.ReadAllAsync())
        {
            await Task.Delay(1);
            lock (_gate)
            {
                if (_sessions.ContainsValue(session))
                    session.Handler.ReceiveBytes(bytes);
            }
        }
    }

    private void Dispatch(Session session, byte channel, ReadOnlySpan<byte> payload)
    {
        try
        {
            switch (channel)
            {
                case TerminalChannel:
                    // Text commands get no reply; the device echoes them to its terminal.
                    Send(session, TerminalChannel, Encoding.ASCII.GetBytes($"> {Encoding.ASCII.GetString(payload)}\r\n"));
                    break;
                case 2:
                case 5:
                    HandleRequest(session, channel, RootRequest.Parser.ParseFrom(payload));
                    break;
                case FileChannel:
                    HandleFileData(session, FileChannelData.Parser.ParseFrom(payload));
                    break;
                case BrirenexProtocolHandler.UnframedTextChannel when Encoding.ASCII.GetString(payload) == InfoRequest:
                    session.Link.Deliver(Encoding.ASCII.GetBytes($":cfg_info:? {GetInfo()}\n"));
                    break;
            }
        }
        catch (InvalidProtocolBufferException)
        {
            // A device ignores what it cannot parse.
        }
    }

    /// <summary>
    /// The cfg_info reply payload as BrirenexInfoResponse reads it; the device takes minified firmware images.
    /// </summary>
    private string GetInfo()
    {
        var configuration = new GetParametersResponse { Params = { _savedParams.Values } }.ToByteArray();
        var firmware = _files.Values.FirstOrDefault(f => f.Type == FileType.FwImage).Content ?? [];
        return $"{_options.HwVersion} {_options.SpecId:X4} {Crc16.ComputeChecksum(configuration):X6} {_options.Imei}" +
               $"|{_firmwareVersion} {Crc16.ComputeChecksum(firmware):x5} minified";
    }

    private void Send(Session session, byte channel, IMessage message) => Send(session, channel, message.ToByteArray());

    private void Send(Session session, byte channel, byte[] payload)
    {
        var sequence = (ushort)Interlocked.Increment(ref _sequence);
        var packets = payload.Length > BrirenexBuffers.MaxAllowedBrirenexDataSize
            ? BrirenexTransportProtocolHandler.CreateMultipartBrirenexPackets(channel, sequence, BrirenexBits.None, payload)
            : [BrirenexTransportProtocolHandler.CreateBrirenexPacket(channel, sequence, BrirenexBits.None, payload)];
        foreach (var packet in packets)
            session.Link.Deliver(packet);
    }

    /// <summary>
    /// The device goes away shortly after its last answer, stays absent for the reboot time and
    /// comes back with its saved state, running the firmware or DTB image it was given.
    /// </summary>
    private void ScheduleReboot(FileType installed = FileType.ByPath, string? version = null) => _ = Task.Run(async () =>
    {
        await Task.Delay(500);
        lock (_gate)
        {
            _isUp = false;
            if (version is not null && installed == FileType.FwImage)
            {
                _firmwareVersion = version;
                if (_messageTableFolder is not null)
                    WriteMessageTable(_messageTableFolder);
            }
            else if (version is not null)
                _dtbVersion = version;
            foreach (var link in _sessions.Keys)
                link.Close();
            _sessions.Clear();
            RestoreSavedState();
            Log(2);
            KeepExceptionDump();
        }

        await Task.Delay(_options.RebootTime);
        lock (_gate)
        {
            _isUp = true;
            _uptime.Restart();
            LogStart();
        }
    });

    private ulong FreeStorage => _options.StorageBytes - (ulong)_files.Values.Sum(f => (long)f.Content.Length);

    private RootResponse StartUpload(Session session, FileUploadRequest request)
    {
        var size = request.FileInfo?.FileSize ?? 0;
        if (size == 0 || size > int.MaxValue)
            return new RootResponse { FileUpload = new FileUploadResponse { Status = FileStatus.StatusError } };
        if (size > FreeStorage)
            return new RootResponse { FileUpload = new FileUploadResponse { Status = FileStatus.StatusOutOfMemory } };

        var transferParams = NegotiateTransfer(request.TransferParams);
        var path = string.IsNullOrEmpty(request.FilePath) ? $"/{request.FileType}" : request.FilePath;
        session.Upload = new Upload(request.FileType, path, new byte[size], request.FileInfo!.FileCrc16, transferParams.BytesAck);
        return new RootResponse { FileUpload = new FileUploadResponse { Status = FileStatus.StatusOk, TransferParams = transferParams } };
    }

    private RootResponse StartDownload(Session session, FileDownloadRequest request)
    {
        var file = _files.FirstOrDefault(f => request.FileType == FileType.ByPath || !string.IsNullOrEmpty(request.FilePath)
            ? f.Key == request.FilePath
            : f.Value.Type == request.FileType).Value;
        if (file.Content is null)
            return new RootResponse { FileDownload = new FileDownloadResponse { Status = FileStatus.StatusFileNotFound } };

        var transferParams = NegotiateTransfer(request.TransferParams);
        var ackChannel = Channel.CreateUnbounded<FileDataAck>();
        session.DownloadAcks = ackChannel;
        _ = Task.Run(() => SendFileAsync(session, file.Content, transferParams, ackChannel.Reader));
        return new RootResponse
        {
            FileDownload = new FileDownloadResponse
            {
                Status = FileStatus.StatusOk,
                FileInfo = new FileParameters { FileSize = (ulong)file.Content.Length, FileCrc16 = Crc16.ComputeChecksum(file.Content) },
                TransferParams = transferParams
            }
        };
    }

    /// <summary>
    /// Acks fall on chunk boundaries: the ack step is a whole number of chunks.
    /// </summary>
    private static FileTransferParameters NegotiateTransfer(FileTransferParameters? requested)
    {
        var chunkSize = requested is { ChunkSize: > 0 } ? Math.Min(requested.ChunkSize, MaxChunkSize) : MaxChunkSize;
        var bytesAck = requested is { BytesAck: > 0 } ? requested.BytesAck : 8 * MaxChunkSize;
        return new FileTransferParameters { ChunkSize = chunkSize, BytesAck = Math.Max(1, bytesAck / chunkSize) * chunkSize };
    }

    /// <summary>
    /// Sends the chunks after the download answer, stopping at every ack boundary until the app
    /// acknowledges every byte so far.
    /// </summary>
    private async Task SendFileAsync(Session session, byte[] content, FileTransferParameters transferParams, ChannelReader<FileDataAck> acks)
    {
        var offset = 0;
        while (offset < content.Length)
        {
            var length = Math.Min((int)transferParams.ChunkSize, content.Length - offset);
            var chunk = new FileChunk { PayloadOffset = (ulong)offset, Payload = ByteString.CopyFrom(content, offset, length) };
            Send(session, FileChannel, new FileChannelData { File = chunk });
            offset += length;
            if ((ulong)offset % transferParams.BytesAck != 0 && offset != content.Length)
                continue;

            using var timeout = new CancellationTokenSource(AckTimeout);
            try
            {
                var ack = await acks.ReadAsync(timeout.Token);
                if (ack.Status != FileStatus.StatusOk || ack.AckBytes != (ulong)offset)
                    return;
            }
            catch (OperationCanceledException)
            {
                return;
            }
        }
    }

    private void HandleFileData(Session session, FileChannelData data)
    {
        if (data.Ack is not null)
        {
            session.DownloadAcks?.Writer.TryWrite(data.Ack);
            return;
        }

        if (data.File is null || session.Upload is not { } upload)
            return;

        var status = FileStatus.StatusOk;
        var payload = data.File.Payload;
        if (data.File.PayloadOffset != (ulong)upload.Received || payload.Length > upload.Content.Length - upload.Received)
        {
            status = FileStatus.StatusError;
        }
        else
        {
            payload.CopyTo(upload.Content, upload.Received);
            upload.Received += payload.Length;
            var isLast = upload.Received == upload.Content.Length;
            if ((ulong)upload.Received % upload.BytesAck != 0 && !isLast)
                return;
            if (isLast && Crc16.ComputeChecksum(upload.Content) != upload.Crc)
                status = FileStatus.StatusCrcMismatch;
            else if (isLast)
                CompleteUpload(session, upload);
        }

        if (status != FileStatus.StatusOk || upload.Received == upload.Content.Length)
            session.Upload = null;
        Send(session, FileChannel, new FileChannelData { Ack = new FileDataAck { AckBytes = (ulong)upload.Received, Status = status } });
    }

    private void CompleteUpload(Session session, Upload upload)
    {
        _files[upload.Path] = (upload.Type, upload.Content);
        Log(9, upload.Path, upload.Content.Length);
        if (upload.Type is FileType.FwImage or FileType.FwDtb)
            ScheduleReboot(upload.Type, ImageVersion(upload.Content));
        else if (upload.Type == FileType.ModemFw && _eventsEnabled)
            _ = Task.Run(() => ReportModemUpdateAsync(session));
    }

    private async Task ReportModemUpdateAsync(Session session)
    {
        for (uint progress = 0; progress <= 100; progress += 25)
        {
            await Task.Delay(200);
            var modemEvent = new ModemFwUpdateEvent { ProgressPc = progress, UpdateFinished = progress == 100 };
            Send(session, EventChannel, new Event
            {
                SubEvent = new SubEvent { ModemFwUpdateEvent = modemEvent },
                ResultCode = new ResultCode { Category = ErrorCategory.EcatSuccess },
                Timestamp = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds()
            });
        }
    }

    /// <summary>
    /// The version that a firmware or DTB image names (README "Images on the device stand-in"): a GFH
    /// package carries it in its file record, byte 36 the major, byte 37 the minor and bytes 38-39
    /// the patch number; any other image, or a zero field, names none.
    /// </summary>
    private static string? ImageVersion(byte[] image) =>
        image.Length >= 40 && (BinaryPrimitives.ReadUInt32LittleEndian(image) & 0xFFFFFF) == 0x4D4D4D &&
        image.AsSpan(8, 10).SequenceEqual("FILE_INFO\0"u8) && BinaryPrimitives.ReadUInt32LittleEndian(image.AsSpan(36)) != 0
            ? $"{image[36]}.{image[37]}.{BinaryPrimitives.ReadUInt16LittleEndian(image.AsSpan(38))}"
            : null;

    private sealed class Session : IPayloadHandler
    {
        private readonly SimulatedDevice _device;

        public Session(SimulatedDevice device, InMemoryDeviceLink link)
        {
            _device = device;
            Link = link;
            Handler = new BrirenexProtocolHandler(BrirenexConstants.HandlerBufferSize, this);
        }

        public InMemoryDeviceLink Link { get; }
        public BrirenexProtocolHandler Handler { get; }
        public bool Authorised { get; set; }
        public Upload? Upload { get; set; }
        public Channel<FileDataAck>? DownloadAcks { get; set; }

        public void DispatchPayload(byte channel, ReadOnlySpan<byte> payloadBytes) => _device.Dispatch(this, channel, payloadBytes);
    }

    private sealed record Upload(FileType Type, string Path, byte[] Content, uint Crc, ulong BytesAck)
    {
        public int Received { get; set; }
    }
}
