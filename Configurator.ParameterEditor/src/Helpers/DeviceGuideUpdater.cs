/*
 * Keeps a device guide's step flags current. Update recomputes IsChecked for parameter-check steps
 * from the current parameter values via DeviceGuideParameterHelper. SetStepAsCompleted marks one
 * step, found by its Index, as checked. Update overwrites the flag on matching steps, so a
 * ParameterCheck step marked by SetStepAsCompleted is reset to the computed value on the next
 * Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configurator.LayoutModels.DeviceGuide;
using Configurator.LayoutModels.Enums;
using Configurator.ParameterEditor.Models.Parameters;
using JetBrains.Annotations;

namespace Configurator.ParameterEditor.Helpers;

public interface IDeviceGuideUpdater
{
    void Update(DeviceGuide deviceGuide, IReadOnlyDictionary<int, ParameterContext> parameterContexts);

    void SetStepAsCompleted(DeviceGuide deviceGuide, int stepIndex);
}

public class DeviceGuideUpdater : IDeviceGuideUpdater
{
    private readonly DeviceGuideParameterHelper _deviceGuideParameterHelper;

    public DeviceGuideUpdater([NotNull] DeviceGuideParameterHelper deviceGuideParameterHelper)
    {
        _deviceGuideParameterHelper = deviceGuideParameterHelper;
    }

    public void Update([NotNull] DeviceGuide deviceGuide, [NotNull] IReadOnlyDictionary<int, ParameterContext> parameterContexts)
    {
        EnsureThat.EnsureArg6.IsNotNull(deviceGuide, null, nameof(deviceGuide));
        EnsureThat.EnsureArg6.IsNotNull(deviceGuide.GuideSteps, null, $"{nameof(deviceGuide)}.GuideSteps");
        EnsureThat.EnsureArg6.IsNotNull(parameterContexts, null, nameof(parameterContexts));

        // Only steps of type ParameterCheck with a nonzero ParameterId are touched. Every other
        // step keeps the IsChecked value it already had.
        foreach (DeviceGuideStep step in deviceGuide.GuideSteps.Where(x => x.ParameterId != 0 && x.GuideType == GuideStepType.ParameterCheck))
        {
            step.IsChecked = _deviceGuideParameterHelper.IsGuideStepChecked(step.ParameterId, parameterContexts);
        }
    }

    public void SetStepAsCompleted([NotNull] DeviceGuide deviceGuide, int stepIndex)
    {
        EnsureThat.EnsureArg6.IsNotNull(deviceGuide, null, nameof(deviceGuide));
        EnsureThat.EnsureArg6.IsNotNull(deviceGuide.GuideSteps, null, $"{nameof(deviceGuide)}.GuideSteps");

        // Matches on the step's Index property, not its position in GuideSteps. With duplicate
        // indexes, only the first match is marked.
        DeviceGuideStep step = deviceGuide.GuideSteps.FirstOrDefault(x => x.Index == stepIndex);
        if (step == null)
        {
            // An unknown index throws instead of being silently ignored.
            throw new ArgumentOutOfRangeException(nameof(stepIndex), $"Device does not contain a step with index {stepIndex}");
        }

        step.IsChecked = true;
    }
}
