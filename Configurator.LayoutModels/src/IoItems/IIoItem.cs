namespace Configurator.LayoutModels.IoItems;

/// <summary>
/// Adds event range and hysteresis settings to Priority and Operand from IIoItemBase. CustomOptions
/// is nullable, so readers must treat null apart from an empty list.
/// </summary>
public interface IIoItem : IIoItemBase
{

    /// <summary>
    /// Gets or sets whether this event is generated on all velocity changes or only on a specific range: 
    ///  High -event start value, disables the events outside this range
    ///  Low- event start value, disables the events outside this range
    ///  Avg -all values inside this range are ignored
    /// </summary>
    IoPriority EventOnly { get; set; }

    /// <summary>
    /// Gets or sets maximum event start value and disables the events outside this range
    /// </summary>
    IoLevel HighLevel { get; set; }

    /// <summary>
    /// Gets or sets minimum event start value. disables the events outside this range
    /// </summary>
    IoLevel LowLevel { get; set; }

    /// <summary>
    /// Gets or sets the rest value's tolerance. Determines the hysteresis. All values in this range are ignored
    /// </summary>
    IoLevel AveragingConstant { get; set; }

    /// <summary>
    ///      Gets or sets IO element operation mode that generates an avl data
    /// </summary>
    /// 
    List<IoCustom>? CustomOptions { get; set; }
}
