/*
 * Builds a DeviceGuide from a layout and int-keyed parameter contexts, with search paths made by
 * the supplied ISearchPathCreator.
 */
using Configurator.LayoutModels;
using Configurator.LayoutModels.DeviceGuide;
using Configurator.ParameterEditor.Models.Parameters;

namespace Configurator.Configuration.Helpers;

public interface IDeviceGuideCreator
{
    DeviceGuide Create(Layout layout, IReadOnlyDictionary<int, ParameterContext> parameterContexts,
        ISearchPathCreator searchPathCreator);
}
