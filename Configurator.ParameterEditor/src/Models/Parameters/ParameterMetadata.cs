using System;
using System.Diagnostics;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.Localization;
using Configurator.ParameterEditor.Parameters.Converters;
using Configurator.ParameterEditor.Parameters.Validators;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Models.Parameters;

[DebuggerDisplay("DependenceName={DependenceName} Value={ParameterValue}")]
public partial class ParameterMetadata : IDependable, ITranslatable, IValidatable
{
    public string ParameterValue
    {
        // With no explicit value set, the Default is returned, so readers never see null unless
        // Default is null too.
        get => _parameterValue ?? Default;
        set => _parameterValue = value;
    }

    public string GetConvertedParameterValue()
    {
        // Without a converter the raw value is returned unchanged.
        if (ValueConverter != null)
        {
            return ValueConvertersFacade.ConvertFrom(ValueConverter, ParameterValue);
        }

        return ParameterValue;
    }

    /// <summary>
    /// Get parameter ID from param metadata.
    /// </summary>
    /// <typeparam name="T">Supports only int and string. </typeparam>
    /// <exception cref="InvalidCastException"></exception>
    public T? GetParameterId<T>()
    {
        // The boxing casts work only because T is checked to be exactly int or string first.
        if (typeof(T) == typeof(int))
        {
            return (T)(object)ParameterId;
        }

        if (typeof(T) == typeof(string))
        {
            // With a container the ID combines both parts, for example geofence "g1" and container
            // "c2" give "g1-c2".
            if (ContainerId != null)
            {
                return (T)(object)$"{GeofenceId}-{ContainerId}";
            }

            return (T)(object)GeofenceId!;
        }

        throw new InvalidCastException($"Cannot cast parameter ID to type {typeof(T).FullName}");
    }

    /// <summary>
    /// Get string representation of ID
    /// Unlike GetParameterId{T} this method will not return null if ParameterId is not set
    /// </summary>
    public string GetParameterId()
    {
        // A positive numeric ID wins over the geofence form; an absent geofence gives an empty
        // string.
        if (ParameterId > 0)
        {
            return ParameterId.ToString();
        }

        if (ContainerId != null)
        {
            return $"{GeofenceId}-{ContainerId}";
        }

        return GeofenceId ?? string.Empty;
    }

    /// <summary>
    /// The title is built in this order: column and table prefixes before the base text, list
    /// number and IO type after it, e.g. "Table Column Name #2 Input".
    /// </summary>
    public void Translate(IConfigurationTranslator translator)
    {
        // parameter title
        string localizationKey = translator.GetString(LocalizationKey ?? string.Empty);

        if (ListItemNo > 0)
        {
            localizationKey += $" #{ListItemNo}";
        }

        if (ColumnLocalizationKey != null)
        {
            localizationKey = translator.GetString(ColumnLocalizationKey) + " " + localizationKey;
        }

        if (TableLocalizationKey != null)
        {
            localizationKey = translator.GetString(TableLocalizationKey) + " " + localizationKey;
        }

        if (IoType != null)
        {
            localizationKey += " " + translator.GetString(IoType)!;
        }

        Title = localizationKey;

        // If every part came out empty, fall back to a lookup that uses the key itself as the
        // default.
        if (string.IsNullOrEmpty(Title))
        {
            Title = translator.GetString(LocalizationKey ?? string.Empty, LocalizationKey);
        }
    }

    /// <summary>
    /// Specialized for bool, returns current value is different from 0
    /// If param is not bool, and value defer from 0, then returns true
    /// </summary>
    /// <returns>True if value is different from 0.</returns>
    public bool IsParameterOn() => ParameterValue != (SwitchOffValue ?? "0");

    /// <summary>
    /// Keep in mind.. will not trigger any 'ValidationSuccessful' or 'ValidationFailed'
    /// </summary>
    internal void UpdateParameterValue(string paramValue) => _parameterValue = paramValue;

    /// <summary>
    /// Records the current value, which may be Default, as the baseline for later comparisons.
    /// </summary>
    internal void ResetOldParameterValue() => OldParameterValue = ParameterValue;
}
