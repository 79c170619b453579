/*
 * Holds device guide data: a guide with indexed steps, each step optionally tied to a search path
 * and a parameter, and guide models grouped in two classes under one interface. Id fields are kept
 * out of JSON.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.Search;

namespace Configurator.LayoutModels.DeviceGuide;

public class DeviceGuide
{
    [JsonIgnore]
    public int Id { get; set;}

    [JsonIgnore]
    public int DeviceConfigurationId { get; set; }

    public List<DeviceGuideStep> GuideSteps { get; set; } = new();

    /// <summary>
    /// Counts the steps whose IsChecked is false, e.g. three steps with one checked gives 2; if
    /// GuideSteps has been set to null the result is 0 instead of a throw.
    /// </summary>
    public int NotCompletedSteps => GuideSteps?.FindAll(step => !step.IsChecked).Count ?? 0;
}

public class DeviceGuideStep : Localized
{
    [JsonIgnore]
    public int Id { get; set; }

    [JsonIgnore]
    public int? SearchPathId { get; set; }

    public int Index { get; set; }

    public string? Title { get; set; }

    public GuideStepType GuideType { get; set; }

    public bool IsChecked { get; set; }
    
    public SearchPath? SearchPath { get; set; }
    
    public int ParameterId { get; set; }
}

public class DeviceGuideModel
{
    public int ParameterId { get; init; }
    public required string LocalizationKey { get; init; }
    /// <summary>
    /// Defaults to an empty array, so a model built without paths can still be enumerated without a
    /// null check.
    /// </summary>
    public string[] PathsToStep { get; init; } = Array.Empty<string>();
    public required GuideStepType GuideType { get; init; }
}

public class DeviceGuideModelFmb : IDeviceGuideModel
{
    public List<DeviceGuideModel> DeviceGuideModels { get; init; }
}

public class DeviceGuideModelFt : IDeviceGuideModel
{
    public List<DeviceGuideModel> DeviceGuideModels { get; init; }
}
