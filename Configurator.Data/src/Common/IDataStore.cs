using Configurator.LayoutModels.DeviceGuide;
using Configurator.LayoutServices;

namespace Configurator.Data.Common.Interfaces;

/// <summary>
/// The state one session keeps: its device configuration and the device guide.
/// </summary>
public interface IDataStore
{
    DeviceConfiguration? Configuration { get; set; }
    DeviceGuide? DeviceGuide { get; set; }
    void Save();
    void Destroy();
}
