/*
 * Holds the captions and messages of a list's edit modal and fills them from translation keys
 * built from the containing list name. Translate sets Title explicitly, then uses reflection so
 * each remaining public property gets its own suffixed key.
 */
using System.Reflection;
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.List;

public class ListModal : ITranslatable
{
    public ListModal()
    {
    }

    public ListModal(string containingListName)
    {
        ContainingListName = containingListName;
    }

    public string? Title { get; set; }

    public string? Description { get; set; }

    public string? ItemLabel { get; set; }

    public string? AddBtnCaption { get; set; }

    public string? ClearAllCaption { get; set; }

    public string? ImportTooltip { get; set; }

    public string? ExportTooltip { get; set; }

    public string? ExportDisabledTooltip { get; set; }

    public string? ImportSuccess { get; set; }

    public string? ImportFailed { get; set; }

    public string? ExportSuccess { get; set; }

    public string? ExportFailed { get; set; }

    public string? SaveSuccess { get; set; }

    public string? SaveFailed { get; set; }
    
    public string ContainingListName { get; set; } = string.Empty;

    public void Translate(IConfigurationTranslator translator)
    {
        // Title is set here and skipped in the loop below, so it keeps this key instead of a
        // suffixed one.
        Title = translator.GetString($"{ContainingListName}_Modal", ContainingListName);

        // Each property gets a key of the form "{list}_Modal ({property})": for list "Contacts",
        // ExportTooltip reads "Contacts_Modal (ExportTooltip)". Any new public property is filled
        // this way, so it must accept a string or SetValue throws.
        foreach (var propertyInfo in typeof(ListModal).GetProperties())
        {
            if (propertyInfo.Name.Equals(nameof(Title), StringComparison.OrdinalIgnoreCase) || propertyInfo.Name.Equals(nameof(ContainingListName), StringComparison.OrdinalIgnoreCase))
                continue;

            var value = translator.GetString($"{ContainingListName}_Modal ({propertyInfo.Name})", "");
            propertyInfo.SetValue(this, value);
        }
    }
}
