/*
 * Fixes the generic mapper's key and value types to STParameter's oneof case and the STParameter
 * message.
 */
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Models.DeviceStatusMappers
{
    public abstract class FtGenericStatusMapper<TMapTarget, TMapAction> : GenericStatusMapper<TMapTarget, STParameter.ParamOneofCase, STParameter, TMapAction>
        where TMapTarget : new()
        where TMapAction : System.MulticastDelegate
    {
    }
}
