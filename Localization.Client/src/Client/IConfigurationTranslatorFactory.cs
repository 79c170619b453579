/*
 * Declares how to obtain a translator for a device family and specId.
 */
using Configurator.Base.Device;
using Configurator.Shared.Web;

namespace Localization.Client;

public interface IConfigurationTranslatorFactory
{
	IConfigurationTranslator GetConfigurationTranslator(DeviceFamily deviceFamily, int specId);
}
