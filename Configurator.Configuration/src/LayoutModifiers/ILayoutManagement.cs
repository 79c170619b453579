/*
 * Refreshes a whole layout, or one element of it, using a translator, the online device and
 * external raw parameters. Both methods return a ParameterCollector.
 */
using Configurator.Configuration.LayoutModifiers.Visitors;
using Configurator.Shared.Web;
using Configurator.LayoutModels;
using Configurator.Device;
using Configurator.Shared.Web.Configuration;

namespace Configurator.Configuration.LayoutModifiers;

public interface ILayoutManagement
{
    ParameterCollector UpdateLayout(Layout layout, IConfigurationTranslator translator, CurrentDevice onlineDevice,
        ICollection<RawParameter<int>> externalParameters);

    /// <summary>
    /// Unlike UpdateLayout, the device and external parameters default to null, so a caller may
    /// update a single element without them.
    /// </summary>
    ParameterCollector UpdateElement(ILayoutElement element, IConfigurationTranslator translator, Layout layout,
        CurrentDevice onlineDevice = null, ICollection<RawParameter<int>> externalParameters = null);
}
