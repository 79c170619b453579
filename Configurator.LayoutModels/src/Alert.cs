namespace Configurator.LayoutModels;

/// <summary>
/// Alert Entity
/// </summary>
/// <param name="Type">Alert Type </param>
/// <param name="Key">Alert Key</param>
/// <param name="Title">Alert Title</param>
/// <param name="Description">Alert Description</param>
/// <param name="Visible">Alert Visibility</param>
public record Alert(Enums.AlertType Type, string Key, string Title, string Description, bool Visible = false);
