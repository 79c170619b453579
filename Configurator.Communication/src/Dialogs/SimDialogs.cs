/*
 * SIM operations: each dialog builds one SIM request in its constructor and shares the response
 * handling of SimDialogBase, which wraps whatever reply arrives in a SimOperationInfo. The
 * subclasses cover changing the PIN, switching the active SIM, enabling or disabling the PIN, and
 * entering the PIN.
 */
using Configurator.Communication.Models;
using Configurator.Communication.Brirenex;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;

public class SimDialogBase : BrirenexDialogAckNack
{
    public SimOperationInfo OperationInfo { get; private set; }

    /// <summary>
    /// No Nack check is made here; every handled reply is passed to SimOperationInfo for callers to
    /// inspect.
    /// </summary>
    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;

        OperationInfo = new SimOperationInfo(data);
    }
}

public class SimPinChangeDialog : SimDialogBase
{
    /// <summary>
    /// Convert.ToUInt32 throws OverflowException for a negative simId, so for example -1 fails at
    /// construction before any request exists. The same holds for the other SIM dialogs.
    /// </summary>
    public SimPinChangeDialog(int simId, string currentPin, string newPin)
    {
        RequestMessage = new RootRequest
        {
            SimPinChange = new SimPINChangeRequest
            {
                SimId = Convert.ToUInt32(simId),
                CurrentPin = currentPin,
                NewPin = newPin
            }
        };
    }
}

public class SimChangeActiveDialog : SimDialogBase
{
    public SimChangeActiveDialog(int simId)
    {
        RequestMessage = new RootRequest
        {
            SimChangeActive = new SimChangeActiveRequest
            {
                SimId = Convert.ToUInt32(simId)
            }
        };
    }
}

public class SimPinEnableDialog : SimDialogBase
{
    public SimPinEnableDialog(int simId, string pin, bool enablePin)
    {
        RequestMessage = new RootRequest
        {
            SimPinEnable = new SimPINEnableRequest
            {
                SimId = Convert.ToUInt32(simId),
                Pin = pin,
                Enable = enablePin
            }
        };
    }
}

public class SimPinEnterDialog : SimDialogBase
{
    public SimPinEnterDialog(int simId, string pin)
    {
        RequestMessage = new RootRequest
        {
            SimPinEnter = new SimPINEnterRequest
            {
                SimId = Convert.ToUInt32(simId),
                Pin = pin
            }
        };
    }
}
