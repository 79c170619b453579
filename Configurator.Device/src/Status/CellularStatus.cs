/*
 * Gathers one snapshot of cellular-link values, each tagged with a Status code, plus socket
 * models; public setters let values be filled in one at a time.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Configurator.Device.Status.StatusBytes;
using Configurator.Device.Status.Sockets;

namespace Configurator.Device.Status;

/// <summary>
/// Lets System.Text.Json write an FtCellularStatus's extra properties when it is typed as
/// CellularStatus.
/// </summary>
[JsonDerivedType(typeof(FtCellularStatus))]
public record CellularStatus
{
    [Status(0x07)]
    // Industry standard operator codes (MCC + MNC).
    public int CurrentOperatorCode { get; set; }

    [Status(0x0c)]
    public long LastRecordSendTimeSeconds { get; set; }

    [Status(0x11)]
    public long LastServerResponseTimeSeconds { get; set; }

    [Status(0x09)]
    public byte NetworkStatus { get; set; }

    [Status(0x0f)]
    public long ReceivedDataB { get; set; }

    [Status(0x10)]
    public long SentDataB { get; set; }

    [Status(0x12)]
    public long ReceivedSmsCount { get; set; }

    [Status(0x13)]
    public long SentSmsCount { get; set; }

    [Status(0x0a)]
    public long SentRecordsCount { get; set; }

    /// <summary>
    /// Starts empty rather than null, so callers can enumerate it before any sockets are assigned.
    /// </summary>
    public IEnumerable<SocketsModelBase> Sockets { get; set; } = [];
}
