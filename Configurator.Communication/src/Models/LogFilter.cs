/*
 * Holds a log filter's id, name, enabled flag and display name as a record, and can be built from
 * a predefined filter message.
 */
using Configurator.Messaging;
using System.Diagnostics.CodeAnalysis;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Models;

public record LogFilter(
    ulong Id,
    [field: AllowNull][field: MaybeNull] string Name,
    bool Enabled,
    [field: AllowNull][field: MaybeNull] string TranslatedName
) : LogFilterBase(Id, Enabled)
{
    /// <summary>
    /// The display name is looked up under the resource key "TRACE_FILTER_ID_" plus the name. If
    /// there is no such resource, the untranslated name is used.
    /// </summary>
    public LogFilter(PredefinedLogFilter predefinedLogFilter)
    : this(predefinedLogFilter.Id, predefinedLogFilter.Name, predefinedLogFilter.Enabled, Configurator.StaticResources.Resources.ResourceManager.GetString($"TRACE_FILTER_ID_{predefinedLogFilter.Name}") ?? predefinedLogFilter.Name) { }
}
