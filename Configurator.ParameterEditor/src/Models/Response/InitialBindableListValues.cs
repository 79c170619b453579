using Configurator.LayoutModels.List;

namespace Configurator.ParameterEditor.Models.Response;

/// <summary>
/// Contains one bindable list's initial items.
/// </summary>
public class InitialBindableListValues
{
    /// <summary>
    /// Gets or sets the bindable list identifier.
    /// </summary>
    public string ListName { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the list items to add.
    /// </summary>
    public List<ListValue> Items { get; set; } = new();
}
