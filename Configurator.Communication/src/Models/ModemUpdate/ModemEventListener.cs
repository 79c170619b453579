/*
 * Turns device events from a modem firmware update into one awaitable result plus progress
 * reports. DeviceEvent is attached as an event handler. It ignores events that have no
 * modem-update sub-event. It fails the result on a non-success result code, completes it once the
 * update reports finished, and otherwise forwards rising percentages to the callback. Cancelling
 * the token cancels the result.
 */
using Configurator.Communication.Extensions;
using Configurator.Communication.Brirenex;
using Configurator.Messaging.Models;
using Configurator.Shared.Web;
using System;
using System.Threading.Tasks;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Models.ModemUpdate
{
    public class ModemEventListener
    {
        private readonly Func<UpdateStatus, Task> _progressCallback;
        private uint _percent;
        private readonly TaskCompletionSource<Result> _taskCompletion;
        public Task<Result> ModemUpdateResult => _taskCompletion.Task;

        public ModemEventListener(Func<UpdateStatus, Task> progressCallback, System.Threading.CancellationToken ct)
        {
            _progressCallback = progressCallback;
            // This keeps continuations of ModemUpdateResult from running inline on the thread that
            // raises the device event.
            _taskCompletion = new TaskCompletionSource<Result>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Cancellation, failure and success all use TrySet, so whichever comes first wins and
            // later ones are ignored.
            ct.Register(() => _taskCompletion.TrySetCanceled());
        }

        public void DeviceEvent(object sender, DeviceEventArgs e)
        {
            ModemFwUpdateEvent modemFwUpdateEvent = e.DeviceEvent.SubEvent?.ModemFwUpdateEvent;

            if (modemFwUpdateEvent == null)
                return;

            // A missing result code counts as success, so the event goes on to the finished and
            // progress checks.
            if (e.DeviceEvent.ResultCode != null && e.DeviceEvent.ResultCode.Category != ErrorCategory.EcatSuccess)
            {
                _taskCompletion.TrySetResult(Result.Fail(e.DeviceEvent.ResultCode.Localize(e.DeviceEvent.EventMessage)));
                return;
            }

            if (modemFwUpdateEvent.UpdateFinished)
            {
                _taskCompletion.TrySetResult(Result.Ok());
                return;
            }

            // Only strictly higher progress is reported, so progress values of 10, 10, 8 and 25
            // give two callbacks, for 10 and 25.
            if (modemFwUpdateEvent.ProgressPc > _percent)
            {
                _percent = modemFwUpdateEvent.ProgressPc;
                _progressCallback(new UpdateStatus
                {
                    Stage = UpdateStages.Flasing,
                    Percentage = (int)_percent,
                });
            }
        }
    }
}
