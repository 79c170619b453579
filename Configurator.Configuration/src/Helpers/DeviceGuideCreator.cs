/*
 * Builds the device guide for a layout: one step per guide model, each with a search path into the
 * layout's menus, a checked flag from the current parameter contexts, and a translated name.
 * Create validates its inputs and picks a translator for the layout's family and spec,
 * CreateGuideSteps wraps the layout's steps in a model and numbers them, and CreateGuideStep fills
 * each one. A step whose name stays empty after translation is logged and given a placeholder
 * name.
 */
using Configurator.Base;
using Configurator.LayoutModels;
using Configurator.LayoutModels.DeviceGuide;
using Localization.Client;
using Microsoft.Extensions.Logging;
using Configurator.ParameterEditor.Helpers;
using Configurator.ParameterEditor.Models.Parameters;

namespace Configurator.Configuration.Helpers;

public class DeviceGuideCreator : IDeviceGuideCreator
{
    private readonly ILogger _logger;
    private readonly IConfigurationTranslatorFactory _configurationTranslatorFactory;
    private readonly DeviceGuideParameterHelper _deviceGuideParameterHelper;

    public DeviceGuideCreator(IConfigurationTranslatorFactory configurationTranslatorFactory, DeviceGuideParameterHelper deviceGuideParameterHelper, ILoggerFactory loggerFactory) {
        _configurationTranslatorFactory = configurationTranslatorFactory;
        _deviceGuideParameterHelper = deviceGuideParameterHelper;
        _logger = loggerFactory.GetLogger<DeviceGuideCreator>(this);
    }

    /// <summary>
    /// Throws for any null argument; a layout without menu items yields an empty guide without
    /// requesting a translator.
    /// </summary>
    public DeviceGuide Create(Layout layout, IReadOnlyDictionary<int, ParameterContext> parameterContexts, ISearchPathCreator searchPathCreator) {
        if (layout is null) {
            throw new ArgumentNullException(nameof(layout));
        }

        if (parameterContexts is null) {
            throw new ArgumentNullException(nameof(parameterContexts));
        }

        if (searchPathCreator is null) {
            throw new ArgumentNullException(nameof(searchPathCreator));
        }

        if (layout.MenuItems.Count == 0) {
            return new DeviceGuide();
        }

        var configurationTranslator = _configurationTranslatorFactory.GetConfigurationTranslator(layout.DeviceFamily, layout.SpecId);
        return new DeviceGuide {
            GuideSteps = CreateGuideSteps(layout, parameterContexts, searchPathCreator, configurationTranslator)
        };
    }

    private List<DeviceGuideStep> CreateGuideSteps(Layout layout, IReadOnlyDictionary<int, ParameterContext> parameterContexts, ISearchPathCreator searchPathCreator,
        Shared.Web.IConfigurationTranslator translator) {
        List<DeviceGuideStep> guideSteps = new();

        // The hardware version chooses the FT or FMB guide model, and both are given the layout's
        // guide steps.
        var guideModel = DeviceGuideModelsFactory.Create(layout.HwVersion, layout.GuideSteps);

        // Index is zero-based and follows the model's step order, so the first step gets 0 and the
        // third gets 2.
        var index = 0;
        foreach (var model in guideModel.DeviceGuideModels) {
            guideSteps.Add(CreateGuideStep(model, layout, parameterContexts, searchPathCreator, index++, translator));
        }

        return guideSteps;
    }

    private DeviceGuideStep CreateGuideStep(DeviceGuideModel guideModel, Layout layout, IReadOnlyDictionary<int, ParameterContext> parameterContexts,
        ISearchPathCreator searchPathCreator, int index, Shared.Web.IConfigurationTranslator translator) {
        var step = new DeviceGuideStep {
            LocalizationKey = guideModel.LocalizationKey,
            SearchPath = searchPathCreator.CreateSearchPathForGuideStep(guideModel, layout, translator),
            Index = index,
            ParameterId = guideModel.ParameterId,
            IsChecked = _deviceGuideParameterHelper.IsGuideStepChecked(guideModel.ParameterId, parameterContexts),
            GuideType = guideModel.GuideType
        };

        // The name check below runs after translation, so an empty Name at that point means
        // translation produced no text for the key.
        step.Translate(translator);

        // For example, an untranslated key gives the name "Missing localization for " followed by
        // the key, so the step still has a visible label.
        if (string.IsNullOrEmpty(step.Name)) {
            _logger.LogError("Missing device guide step localization for {LocalizationKey}", step.LocalizationKey);
            step.Name = "Missing localization for " + step.LocalizationKey;
        }

        return step;
    }
}
