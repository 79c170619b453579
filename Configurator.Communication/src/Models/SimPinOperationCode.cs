namespace Configurator.Communication.Models;

/// <summary>
/// SIM PIN operation code reported in the GET_SET_SIM response.
/// </summary>
public enum SimPinOperationCode
{
    /// <summary>
    /// Disable SIM PIN protection (clear the SIM PIN).
    /// </summary>
    DisablePinProtection = 0,

    /// <summary>
    /// Enable SIM PIN protection (set the SIM PIN).
    /// </summary>
    EnablePinProtection = 1,

    /// <summary>
    /// Change the SIM PIN.
    /// </summary>
    ChangePin = 2,

    /// <summary>
    /// Enter the required SIM PIN and treat it as a one-off SIM PIN entry. This does not change the device SIM PIN.
    /// </summary>
    EnterPin = 3,

    /// <summary>
    /// Change the active SIM.
    /// </summary>
    ToggleActiveSim = 4
}
