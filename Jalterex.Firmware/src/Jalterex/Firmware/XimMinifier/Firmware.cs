using System;

namespace Jalterex.Firmware.XimMinifier;

/// <summary>
/// Common exception class for minifier methods.
/// </summary>
/// <param name="errorCode">Error code.</param>
/// <exception cref="ArgumentException">
/// If <paramref name = "errorCode" /> is Success.
/// </exception>
public class FirmwareMinifierException(FirmwareMinifierErrorCode errorCode) : InvalidOperationException
{
    /// <summary>
    /// Output error code.
    /// </summary>
    public FirmwareMinifierErrorCode ErrorCode
    {
        // Only set from the constructor argument, so a thrown exception never holds Success.
        get;
        // Any failure code is accepted. Passing Success throws ArgumentException while the
        // exception is being built, before it can be thrown.
        private set;
    } = errorCode is not FirmwareMinifierErrorCode.Success
        ? errorCode
        : throw new ArgumentException("Success code is not allowed.", nameof(errorCode));

    /// <inheritdoc />
    public override string Message => $"{base.Message} ErrorCode={ErrorCode}";
}

/// <summary>
/// Minifier method output codes.
/// </summary>
public enum FirmwareMinifierErrorCode : int
{
    /// <summary>
    /// Firmware minified successfully.
    /// </summary>
    Success = 0,

    /// <summary>
    /// Buffer should point to firmware.
    /// </summary>
    BufferNull = -1,

    /// <summary>
    /// Insufficient INPUT buffer size to parse the header.
    /// </summary>
    SmallInputBuff = -2,

    /// <summary>
    /// Firmware has bad header magic.
    /// </summary>
    BadHeaderMagic = -3,

    /// <summary>
    /// Cannot proceed no regions inside firmware.
    /// </summary>
    NoAnyValidRegion = -4,

    /// <summary>
    /// Insufficient OUTPUT buffer size to minify the firmware.
    /// </summary>
    SmallOutbuffer = -5,

    /// <summary>
    /// UNEXPECTED.
    /// </summary>
    Unexpected = -6,

    /// <summary>
    /// CRC minified and calculated firmware's CRC doesn't match.
    /// </summary>
    CalcAndMinifiedNotMatch = -7,

    /// <summary>
    /// Data size bigger than the buffer. (unlikely error)
    /// </summary>
    OutbufSizeReached = -8,

    /// <summary>
    /// XIM maximum size exceeded.
    /// </summary>
    XimMaxSizeExceed = -9,

    /// <summary>
    /// Bad signature block (inside XIM) content_offset. (unlikely)
    /// </summary>
    BadContentOffset = -10,

    /// <summary>
    /// BAD MinifierHeader.FileLen. (unlikely error)
    /// </summary>
    BadHeaderFileLen = -11,

    /// <summary>
    /// Offset calculation failed.
    /// </summary>
    OffsetCheckFailed = -12,

    /// <summary>
    /// Attempted to minify a firmware that is already minified.
    /// </summary>
    FileAlreadyMinified = -13,

    /// <summary>
    /// Struct padding doesn't match between platforms
    /// and therefore minifier methods are unable to be used.
    /// </summary>
    IncorrectStructPadding = -14
}
