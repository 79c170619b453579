namespace Configurator.Communication.Brirenex;

/// <summary>
/// Carries the payload of a channel that has no handler of its own, e.g. device text on channel 1.
/// </summary>
public class BrirenexMessageEventArgs : EventArgs
{
    public byte[] Message { get; init; } = [];

    public byte Channel { get; init; }
}
