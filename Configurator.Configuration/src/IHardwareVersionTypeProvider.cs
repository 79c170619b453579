using Configurator.Configuration.Models.Hardware;

namespace Configurator.Configuration;

/// <summary>
/// The hardware versions the loaded metadata knows, with their families.
/// </summary>
public interface IHardwareVersionTypeProvider
{
    HardwareInfo GetHardwareInfo();
}
