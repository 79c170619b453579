/*
 * Update phases. None is zero, so a default UpdateStatus reports None.
 */
namespace Configurator.Messaging.Models;

public enum UpdateStages
{
    None = 0,
    FileUpload,
    DeviceReboot,
    ModemReboot,
    Unknown,
    FwUploading,
    Installing,
    Flasing,
}
