namespace Configurator.Configuration.Helpers;

/// <summary>
/// The target of a search path: menu item key, frame key and parameter id ("" and 0 when not named).
/// </summary>
public record SearchPathIds(string MenuItemId, string FrameId, int ParameterId);
