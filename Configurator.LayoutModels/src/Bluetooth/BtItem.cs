/*
 * BtItem exposes its device type, scenario type and name components as layout children.
 * BtScenarioType maps each scenario to the parameter ids it needs, plus ids shared by all
 * scenarios.
 */
using Configurator.LayoutModels.Enums;

namespace Configurator.LayoutModels.Bluetooth;

public class BtItem : Component
{
    public BtScenarioType ScenarioType { get; set; } = new();
    public Component BleName { get; set; } = new();
    public BtDeviceType DeviceType { get; set; }

    public override IEnumerable<ILayoutElement>? ChildElements => ConcatChildren();

    /// <summary>
    /// Yields the device type first, and only when it is set, then the scenario type and the name.
    /// </summary>
    private IEnumerable<ILayoutElement> ConcatChildren()
    {
        if (DeviceType is not null)
            yield return DeviceType;

        yield return ScenarioType;

        yield return BleName;
    }
}

public class BtDeviceType : Component;

public class BtScenarioType : Component
{
    public int[] CommonAvlIds { get; set; } = [];

    public Dictionary<BleScenarioType, BtScenarioElement> ScenarioElements { get; set; } = [];

    public int[] GetScenarioAvlIds(BleScenarioType scenarioType)
    {
        // Throws for a scenario without a descriptor. Otherwise the scenario's ids come first,
        // then the common ones: [5,6] plus [1] gives [5,6,1].
        if (!ScenarioElements.TryGetValue(scenarioType, out var scenario))
            throw new InvalidOperationException($"Scenario {scenarioType} descriptor not found");

        return scenario.AvlIds.Concat(CommonAvlIds).ToArray();
    }

    public int[] GetAllAvlIds()
    {
        // Duplicates are kept, so an id used by two scenarios appears twice.
        return ScenarioElements.Values.SelectMany(s => s.AvlIds).Concat(CommonAvlIds).ToArray();
    }
}

public class BtScenarioElement
{
    public BleScenarioType ScenarioType { get; set; }
    public int[] AvlIds { get; set; } = [];
}
