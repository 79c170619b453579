/*
 * Turns protocol error categories and codes into user-facing text from resources. Both public
 * overloads feed one private routine. That routine tries a specific message first and falls back
 * to a generic one, then appends any device text.
 */
using Configurator.StaticResources;

using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Extensions;

public static class LocalizationExtensions
{
    public static string Localize(this NACKResponse nack)
    {
        ArgumentNullException.ThrowIfNull(nack);
        // A Nack carries no device message, so none is appended.
        return Localize(nack.Category, nack.ErrorCode, null);
    }

    public static string Localize(this ResultCode resultCode, string? deviceErrorMessage = null)
    {
        ArgumentNullException.ThrowIfNull(resultCode);
        return Localize(resultCode.Category, resultCode.ErrorCode, deviceErrorMessage);
    }

    private static string Localize(ErrorCategory category, int errorCode, string? deviceErrorMessage)
    {
        string? resultDescription = null;
        if (category == ErrorCategory.EcatCme)
        {
            // Builds a key like "EcatCme_<member name>"; a code that is not a defined member shows
            // up as its number, and its key is most likely missing.
            var key = $"{ErrorCategory.EcatCme}_{(ECAT_CME_Error)errorCode}";
            // GetString returns null when the key is missing, which sends it to the generic
            // fallback.
            resultDescription = Resources.ResourceManager.GetString(key);
        }
        else if (category == ErrorCategory.EcatVendorSpecific)
        {
            resultDescription = string.Format(Resources.VendorSpecificErrorFmt0, errorCode);
        }

        // Jei nepavyko užlokalizuoti konkrečios klaidos, naudojame bendresnį pranešimą
        if (string.IsNullOrEmpty(resultDescription))
        {
            // Also used for categories other than CME and vendor-specific.
            resultDescription = string.Format(
                Resources.GenericErrorFmt1,
                category,
                errorCode);
        }

        // Jei prietaisas grąžino klaidos tekstą, prie rezultato pridedame prietaiso pranešimą
        if (!string.IsNullOrEmpty(deviceErrorMessage))
        {
            // For example, the device text "busy" is added as " (busy)" after the localized text.
            resultDescription += " (" + deviceErrorMessage + ")";
        }

        return resultDescription;
    }
}
