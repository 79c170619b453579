/*
 * Refreshes a whole layout element and its switches from the parameter contexts. For a layout
 * element, every component is updated with ComponentUpdater, then the LLS calibration element
 * receives the current device's LLS info, and finally visibility is solved for each dependable UI
 * element. This order lets visibility solving run after component values are set. Switches are
 * handled separately: each gets its value and default from its parameter, and a disabled tooltip
 * from its switch component.
 */
using Configurator.Device;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.Lls;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Parameters.Converters;
using Configurator.ParameterEditor.Parameters;



namespace Configurator.LayoutServices;

public class ComponentsUpdater : IComponentsUpdater
{
    /// <summary>
    /// Source of the LLS info that is copied into calibration elements.
    /// </summary>
    private readonly CurrentDevice _currentDevice;

    public ComponentsUpdater(CurrentDevice currentDevice)
    {
        _currentDevice = currentDevice;
    }

    public void AdjustSwitchObjects<T>(IEnumerable<ISwitchable> switches, IDictionary<T, ParameterContext> parameterContexts)
    {
        foreach (var @switch in switches)
        {
            AdjustSwitchObject(@switch, parameterContexts);
        }
    }

    public void UpdateLayoutElementWithLatestValues<T>(ILayoutElement layoutElement, IDictionary<T, ParameterContext> parameterContexts)
    {
        UpdateComponentsWithLatestValues(layoutElement, parameterContexts);
        UpdateLlsCalibration(layoutElement);
        var dependableUis = layoutElement.FindAllDependableUiElements();
        foreach (var dependable in dependableUis)
        {
            ComponentUpdater.UpdateLayoutElementsVisibility(dependable, parameterContexts);
        }
    }

    private static void UpdateComponentsWithLatestValues<T>(ILayoutElement layoutElement, IDictionary<T,ParameterContext> parameterContexts)
    {
        var components = layoutElement.FindAllComponents();
        foreach (var component in components)
        {
            ComponentUpdater.UpdateComponentWithLatestValues(component, parameterContexts);
        }
    }

    private void UpdateLlsCalibration(ILayoutElement layoutElement)
    {
        // Only the first LlsCalibration element found is updated.
        var llsCalibration = layoutElement.FindAllElements<LlsCalibration>().FirstOrDefault();
        if (llsCalibration != null)
        {
            llsCalibration.LlsInfo = _currentDevice.Lls;
        }
    }

    private static void AdjustSwitchObject<T>(ISwitchable @switch, IDictionary<T, ParameterContext> parameterContexts)
    {
        var key = @switch.GetSwitchId<T>();
        // A null or default key (0 for int ids) means the switch is not bound to a parameter, and
        // then even the tooltip step is skipped.
        if (key == null || key.Equals(default(T)))
        {
            return;
        }

        if (parameterContexts.TryGetValue(key, out var parameterContext))
        {
            SetSwitchValue(@switch, parameterContext);
        }
        // The tooltip is copied even when no context matched the key.
        AddDisabledTooltipIfNecessary(@switch);
    }

    private static void SetSwitchValue(ISwitchable @switch, ParameterContext parameterContext)
    {
        @switch.SwitchValue = parameterContext.ParameterProperties.ParameterValue;
        // An existing default is kept. Only an empty one is filled from the parameter's default.
        if (string.IsNullOrEmpty(@switch.SwitchDefaultValue))
        {
            // A parameter default of "0" is replaced by "1", so the default is never "0" when it
            // comes from a zero default. For example, "0" becomes "1" and "5" stays "5".
            @switch.SwitchDefaultValue = parameterContext.ParameterProperties.Default == "0" ? "1" : parameterContext.ParameterProperties.Default;
        }
    }

    private static void AddDisabledTooltipIfNecessary(ISwitchable @switch)
    {
        // The tooltip is only assigned when the switch component has one, so an existing tooltip
        // on the switch is never cleared.
        if (@switch.SwitchComponent?.DisabledTooltip != null)
        {
            @switch.DisabledTooltip = @switch.SwitchComponent.DisabledTooltip;
        }
    }
}
