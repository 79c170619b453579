/*
 * Lets an object apply an IConfigurationTranslator to itself through a single Translate call.
 */
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.Localization;

public interface ITranslatable
{
    void Translate(IConfigurationTranslator translator);
}
