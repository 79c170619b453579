/*
 * Operand component with an integer offset. Both collection configurations are ignored by JSON, so
 * they are never written or read.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.IoItems;

public class IoOperand : Component
{
    public int Offset { get; set; }

    [JsonIgnore]
    public Collection.CollectionConfiguration? CustomScenarioCollectionConfig { get; set; }

    [JsonIgnore]
    public Collection.CollectionConfiguration? CustomScenarioDeactivationCollectionConfig { get; set; }
}
