namespace Configurator.LayoutModels.IoItems;

/// <summary>
/// Adds CAN fields to Priority and Operand from IIoItemBase. The DataMask's 8 hex pairs make 16
/// characters; 16383 is 2^14 - 1.
/// </summary>
public interface ICanItem : IIoItemBase
{
    /// <summary>
    /// Gets or sets CAN type (EFMB, EFMA, Can message...)
    /// </summary>
    IoOperand CanType { get; set; }

    /// <summary>
    /// Gets or sets the data mask that the device will use to request data. 8-byte sequence of hex pairs, where '**' represents empty byte
    /// </summary>
    IoText DataMask { get; set; }

    /// <summary>
    /// Gets or sets data type, for EFMB and EFMA is always 0 meaning Standard and for user defined can messages from 0 to 16383 for user defined CAN messages.
    /// </summary>
    IoCanId CanId { get; set; }

    /// <summary>
    /// Gets or sets CAN-bus source: OBD-II or J1939
    /// </summary>
    IoOperand CanSrc { get; set; }

    /// <summary>
    /// Gets or sets when CAN-bus is read: from bus (OnDemand), on Time by time Interval(OnTimeInterval), or automatically send Can message.
    /// </summary>
    IoLevel TimeInterval { get; set; }
}
