/*
 * Button element that sends a request with a timeout and may ask for confirmation. It has no
 * children, and translation fills only the confirmation header and body.
 */
using System.Diagnostics.CodeAnalysis;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.Messaging;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels;

public class Button : Localized, ILayoutElement
{
    /// <summary>
    /// Timeout in milliseconds
    /// </summary>
    public long Timeout { get; set; }

    public string RequestId { get; set; } = string.Empty;

    public string ResponseAckId { get; set; } = string.Empty;

    public string ConfirmationMessageId { get; set; } = string.Empty;
    public string ConfirmationMessageHeader { get; set; } = string.Empty;
    public string ConfirmationMessageBody { get; set; } = string.Empty;
    public IEnumerable<ILayoutElement> ChildElements => [];

    [SuppressMessage("Globalization", "CA1304:Specify CultureInfo")]
    [SuppressMessage("Globalization", "CA1311:Specify a culture or use an invariant version")]
    [SuppressMessage("Globalization", "CA1310:Specify StringComparison for correctness")]
    public override void Translate(IConfigurationTranslator translator)
    {
        // Without a confirmation ID, the header and body keep their values. base.Translate is
        // never called here, so inherited localized texts stay untranslated.
        if (string.IsNullOrEmpty(ConfirmationMessageId))
        {
            return;
        }

        ConfirmationMessageHeader = translator.GetString(ConfirmationMessageId, ConfirmationMessageId);
        // The body uses the key with " (Description)" appended, so "Reset" becomes "Reset
        // (Description)". Both lookups pass the ID itself as the second argument.
        ConfirmationMessageBody = translator.GetString($"{ConfirmationMessageId} (Description)", ConfirmationMessageId);
    }
}
