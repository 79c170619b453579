/*
 * Event arguments that carry one device event message to handlers.
 */
using System;
using Event = Jalterex.Brirenex.ProtoMessages.Event;

namespace Configurator.Communication.Brirenex
{
    public class DeviceEventArgs : EventArgs
    {
        public DeviceEventArgs(Event deviceEvent)
        {
            DeviceEvent = deviceEvent;
        }

        public Event DeviceEvent { get; init; }
    }
}
