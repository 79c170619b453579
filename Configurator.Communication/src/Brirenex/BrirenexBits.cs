using System.Buffers.Binary;

namespace Configurator.Communication.Brirenex;

/// <summary>
/// Flags can be combined. A response has Req clear, and bits 3 to 7 are unassigned.
/// </summary>
[Flags]
public enum BrirenexBits : byte
{
    None = 0,

    /// <summary>Request frame (clear = response).</summary>
    Req = 1 << 0,

    /// <summary>Requester receives an ACK for this frame.</summary>
    Ack = 1 << 1,

    /// <summary>Piece of a multipart message: its payload starts with the piece number and count.</summary>
    Multipart = 1 << 2,

    // 3..7 — free for future use
}
