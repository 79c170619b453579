/*
 * Produces a SearchPath for a layout element with a translator, either from a string link or from
 * a device guide model for one guide step.
 */
using Configurator.LayoutModels;
using Configurator.LayoutModels.DeviceGuide;
using Configurator.LayoutModels.Search;
using Configurator.Shared.Web;

namespace Configurator.Configuration.Helpers;

public interface ISearchPathCreator
{
    SearchPath CreateSearchPath(string link, ILayoutElement layoutElement, IConfigurationTranslator translator);
    SearchPath CreateSearchPathForGuideStep(DeviceGuideModel guideModel, ILayoutElement layout, IConfigurationTranslator translator);
}
