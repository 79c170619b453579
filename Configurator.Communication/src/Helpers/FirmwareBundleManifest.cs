/*
 * Manifest shape: a schema version read from "schema_version" plus the bundle's file items.
 */
using System.Text.Json.Serialization;
using Configurator.Shared.Web.JsonSerialization;

namespace Configurator.Communication.Helpers;

public record FirmwareBundleManifest
{
    [JsonPropertyName("schema_version")] public string SchemaVersion { get; init; } = string.Empty;
    public FirmwareBundleItem[] Files { get; init; } = [];
}
