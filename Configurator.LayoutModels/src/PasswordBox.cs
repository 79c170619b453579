using System.Text.Json.Serialization;
using Configurator.LayoutModels.Localization;

namespace Configurator.LayoutModels;

/// <summary>
/// A password parameter with the captions of its set, change and remove dialogs.
/// </summary>
public class PasswordBox : Localized, ILayoutElement
{
    /// <summary>
    /// This starts as a new Component so ChildElements never yields null unless a caller sets it to
    /// null.
    /// </summary>
    public Component Component { get; set; } = new();
    public string? SetModalTitle { get; set; }
    public string? SetModalButtonName { get; set; }
    public string? SetButtonName { get; set; }
    public string? ChangeModalTitle { get; set; }
    public string? ChangeModalButtonName { get; set; }
    public string? ChangeButtonName { get; set; }
    public string? RemoveModalTitle { get; set; }
    public string? RemoveModalButtonName { get; set; }
    public string? RemoveButtonName { get; set; }
    public string? EnterPasswordTitle { get; set; }
    public string? EnterNewPasswordTitle { get; set; }
    public string? EnterCurrentPasswordTitle { get; set; }
    public string? ConfirmPasswordTitle { get; set; }
    public string? ConfirmNewPasswordTitle { get; set; }

    /// <summary>
    /// Only the component is a layout element; the captions are plain strings and are never
    /// traversed.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => [Component];
}
