/*
 * Strips layout components that the current device cannot use. CleanupLayout puts the layout's
 * device family, an AT-type flag, the evaluation-menu setting and four callbacks into one context
 * and hands it to the layout's RemoveEmptyComponents. The callbacks consult the current device: a
 * parameter lookup in its responses, a password-box feature check, a visibility expression
 * evaluator, and a trace logger listing removed children.
 */
using System.Diagnostics;
using System.Text;
using Configurator.Base;
using Configurator.Device;
using Configurator.Base.Device;
using EnsureThat;
using MetadataGenerator.Models;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Layout;
using MetadataGenerator.Models.Layout.ModelBases;
using Microsoft.Extensions.Logging;

using Configurator.Shared.Web.Configuration;

namespace MetadataGenerator.Helpers;

public class LayoutCleanHelper : ILayoutCleanHelper
{
    private readonly CurrentDevice _currentDevice;
    private readonly IDynamicFeaturesChecker _featuresChecker;
    private readonly bool _hideEvaluationMenus;
    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

    /// <summary>
    /// The features checker and configuration must not be null. The evaluation-menu setting is read
    /// once here, so it is fixed for this helper's lifetime.
    /// </summary>
    public LayoutCleanHelper(CurrentDevice currentDevice, BasicDralavoConfiguration basicDralavoConfiguration, IDynamicFeaturesChecker featuresChecker)
    {
        _currentDevice = currentDevice;
        _featuresChecker = EnsureArg6.IsNotNull(featuresChecker, null, nameof(featuresChecker));
        _hideEvaluationMenus = EnsureArg6.IsNotNull(basicDralavoConfiguration, null, nameof(basicDralavoConfiguration)).HideEvaluationMenus;
    }

    public void CleanupLayout(LayoutMetadata layoutMetadata)
    {
        // IsAtDevice is true only for an FmType starting with "AT" in any letter case; a null
        // FmType gives false.
        ConfigurationContext cleaningContext = new()
        {
            DeviceFamily = layoutMetadata.DeviceFamily,
            IsAtDevice = layoutMetadata.FmType?.StartsWith("AT", StringComparison.OrdinalIgnoreCase) ?? false,
            FeaturesChecker = _featuresChecker,
            HideEvaluationMenus = _hideEvaluationMenus,
            LogRemovedComponents = TraceRemovedElements,
            EvaluateVisibleWhen = EvaluateVisibleWhen,
            DoesDeviceAcceptParameter = DoesDeviceSupportParameter,
            IsPasswordSupported = DoesDeviceSupportPassword
        };
        layoutMetadata.RemoveEmptyComponents(cleaningContext);
    }

    /// <summary>
    /// Logs only when trace is enabled and children were lost; the before-count then exceeds the
    /// after-count, so childrenBefore has at least one item for First(). With 5 before and 3 after
    /// the header reads "2 ...(s) removed from ...", followed by each child Except finds in the
    /// before-list but not the after-list.
    /// </summary>
    private static void TraceRemovedElements(LayoutBase parent, IEnumerable<LayoutBase> childrenBefore, IEnumerable<LayoutBase> childrenAfter)
    {
        // ReSharper disable PossibleMultipleEnumeration
        if (Logger.IsEnabled(LogLevel.Trace) && childrenBefore.Count() > childrenAfter.Count())
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"{childrenBefore.Count() - childrenAfter.Count()} {childrenBefore.First().GetType().Name}(s) removed from {parent.GetType().Name} `{parent.Name}`:");
            IEnumerable<LayoutBase> removedComponents = childrenBefore.Except(childrenAfter);
            foreach (LayoutBase removedElement in removedComponents)
                sb.AppendLine($"\t{removedElement.Name}");
            Logger.LogTrace(() => sb.ToString());
        }
        // ReSharper restore PossibleMultipleEnumeration
    }
    
    /// <summary>
    /// A password box is refused only for a connected new-platform device that has neither feature
    /// flag for its family and firmware; disconnected devices and older platforms always pass.
    /// </summary>
    private bool DoesDeviceSupportPassword(PasswordBox passwordBox)
    {
        return !_currentDevice.Connected 
               || !_currentDevice.DeviceFamily.IsNewPlatform()
               || _featuresChecker.HasFeatureFlag(DynamicFeature.CommBoxesPreConfiguration, _currentDevice.DeviceFamily, _currentDevice.FirmwareVersionString)
               || _featuresChecker.HasFeatureFlag(DynamicFeature.InputBoxUnlockThreshold, _currentDevice.DeviceFamily, _currentDevice.FirmwareVersionString);
    }
        
    private bool DoesDeviceSupportParameter(Component? component)
    {
        if (component == null)
            return false;

        // Components without a positive parameter id pass, as does any component while no device
        // is connected; otherwise the id's decimal text, e.g. "42" for 42, must be a key in the
        // device's parameter responses.
        if (component.ParameterId > 0
            && (_currentDevice?.Connected ?? false)
            && !_currentDevice!.ParameterResponses.ContainsKey(component.ParameterId.ToString()))
        {
            Logger.LogWarning("{ComponentType} component `{ComponentLabel}` will be removed because parameter with id={ParameterId} is not supported by the device {HardwareVersion}, FW {FirmwareVersion}, configuration {SoftwareVersion}",
                component.GetType().Name, component.Label, component.ParameterId, _currentDevice.HardwareVersion, _currentDevice.FirmwareVersionString,
                _currentDevice.ConfigurationVersion);
            return false;
        }

        return true;
    }

    private bool EvaluateVisibleWhen(string visibleWhen)
    {
        // A blank expression means the component is always visible.
        if (string.IsNullOrWhiteSpace(visibleWhen))
            return true;

        try
        {
            // A new evaluator over the current device is built on each call.
            var expressionEvaluator = new ExpressionEvaluator(_currentDevice);
            return expressionEvaluator.EvaluateBool(visibleWhen);
        }
        catch (Exception ex)
        {
            // An expression that throws is logged and treated as false, so the component counts as
            // hidden.
            Logger.LogError(ex, "Failed to evaluate expression `{Expression}`:", visibleWhen);
            return false;
        }
    }
}
