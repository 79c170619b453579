/*
 * Simulates progress by reporting FwUploading percentages 0 through 100 at even intervals,
 * stopping early when ct is cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Configurator.Messaging.Models;

namespace Configurator.Communication.CommandExecutors;
public static class ProgressCounter
{
    public static async Task RunCounterMock(TimeSpan waitingInterval, Func<UpdateStatus, Task> progressCallback, CancellationToken ct)
    {
        // For three minutes: 180000 / 100 = 1800 ms per step. The 101 steps from 0 to 100 take
        // about 182 s.
        var sleepInterval = (int)Math.Ceiling(waitingInterval.TotalMilliseconds / 100.0);


        for (var currentStep = 0; !ct.IsCancellationRequested && currentStep <= 100; currentStep++)
        {
            progressCallback(new() { Percentage = currentStep, Stage = UpdateStages.FwUploading });
            progressCallback(new() { Percentage = currentStep, Stage = UpdateStages.FwUploading });// Sometimes second event is not sent

            await Task.Delay(sleepInterval, ct);
        }
    }
}
