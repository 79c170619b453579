using Configurator.Firmware.Models;
using Configurator.Messaging.Models;
using Configurator.Shared.Web;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.CommandExecutors;

/// <summary>
/// Updates come in two styles: one takes a prepared FirmwareConfiguration or UpdateParameters, the
/// other takes a single file path (UpdateDtb, UpdateModem). The DTB has both styles. All update
/// calls return FirmwareUpdateResult rather than Result. Progress goes to an optional callback that
/// returns Task, so a handler can do async work for each status. GetDfuIdentitiesAsync lists the
/// device's DFU identities, such as MCU and DTB, and is the only member here that does not change
/// the device.
/// </summary>
public interface IFirmwareUpdateCommands
{
    /// <summary>
    /// Performs a firmware update operation using the specified firmware configuration. Suitable for use with
    /// already prepared firmware files in a complete FirmwareConfiguration object.
    /// </summary>
    /// <param name="configuration">Given firmware configuration that specifies firmware update details.</param>
    /// <param name="progressCallback">Callback to report update status and progress</param>
    /// <param name="ct">Cancellation token for canceling the operation</param>
    /// <returns>Firmware update result indicating operation outcome</returns>
    Task<FirmwareUpdateResult> UpdateFirmware(
        FirmwareConfiguration configuration,
        Func<UpdateStatus, Task>? progressCallback,
        CancellationToken ct);

    /// <summary>
    /// Performs a firmware update operation using the specified firmware configuration. Suitable for easier update of
    /// firmware when using single files and folders.
    /// </summary>
    /// <param name="updateParameters">Firware update parameters including dtb and modem.</param>
    /// <param name="progressCallback">Callback to report update status and progress.</param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result of the firmware update operation.</returns>
    Task<FirmwareUpdateResult> UpdateFirmwareAsync(UpdateParameters updateParameters,
        Func<UpdateStatus, Task>? progressCallback,
        CancellationToken ct);

    /// <summary>
    /// Reads the device tree blob from the specified file and uploads it to the connected device.
    /// </summary>
    /// <param name="dtbFilepath">Full file path to the device tree blob.</param>
    /// <param name="progressCallback">Callback to report update status and progress.</param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result of the device tree blob update operation.</returns>
    Task<FirmwareUpdateResult> UpdateDtb(
        string dtbFilepath,
        Func<UpdateStatus, Task>? progressCallback,
        CancellationToken ct);

    /// <summary>
    /// Performs a device tree blob (DTB) update using the specified update parameters.
    /// </summary>
    /// <param name="updateParameters">Parameters used to update the Dtb.</param>
    /// <param name="progressCallback">Callback to report update status and progress.</param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result of the operation.</returns>
    Task<FirmwareUpdateResult> UpdateDtbAsync(
        UpdateParameters updateParameters,
        Func<UpdateStatus, Task>? progressCallback,
        CancellationToken ct);

    /// <summary>
    /// Updates the modem firmware on the device using the specified firmware file.
    /// </summary>
    /// <param name="modemFilepath">Path to the firmware file.</param>
    /// <param name="progressCallback">Callback to report update status and progress.</param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result of the firmware update operation.</returns>
    Task<FirmwareUpdateResult> UpdateModem(
        string modemFilepath,
        Func<UpdateStatus, Task>? progressCallback,
        CancellationToken ct);

    /// <summary>
    /// Retrieves the list of DFU identities (MCU, DTB, etc.) from the device.
    /// </summary>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result containing the array of DFU identity messages.</returns>
    Task<Result<DfuIdentity[]>> GetDfuIdentitiesAsync(CancellationToken ct);
}
