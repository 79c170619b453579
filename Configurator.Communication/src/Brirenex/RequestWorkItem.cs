/*
 * Pairs a dialog with a task that its caller can await and that whatever processes the dialog
 * completes. The task ends only once: with the dialog's result, a timeout or error result, an
 * exception, or cancellation from the token or TrySetCanceled. The first of these wins, and later
 * ones are ignored.
 */
using Configurator.Device.Enums;
using Configurator.Shared.Web;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Configurator.Communication.Brirenex
{
    /// <summary>
    /// Represents a queued request with completion tracking
    /// </summary>
    public class RequestWorkItem
    {
        private readonly TaskCompletionSource<Result> _completion;
        private readonly CancellationTokenRegistration _tokenRegistration;
        public IBrirenexDialog Dialog { get; }
        public DateTime ProcessingStarted { get; } = DateTime.UtcNow;
        public CancellationToken Ct { get; }

        public Task<Result> CompletionTask => _completion.Task;

        public RequestWorkItem(IBrirenexDialog dialog, CancellationToken ct)
        {
            Dialog = dialog;
            // RunContinuationsAsynchronously keeps awaiting code from running inline on the thread
            // that completes the task.
            _completion = new TaskCompletionSource<Result>(TaskCreationOptions.RunContinuationsAsynchronously);
            // If the token is already canceled, the callback runs at once and the task starts out
            // canceled.
            _tokenRegistration = ct.Register(() =>
            {
                _completion.TrySetCanceled();
            });
            Ct = ct;
        }

        public bool IsTimeouted()
        {
            // Strictly greater: with TimeoutMs 500, exactly 500 ms elapsed is not yet a timeout.
            // Time counts from construction.
            return (DateTime.UtcNow - ProcessingStarted).TotalMilliseconds > Dialog.TimeoutMs;
        }

        public void CompleteWithDialogResult()
        {
            // Unregistering first stops a later cancellation from competing with this result.
            _tokenRegistration.Unregister();
            _completion.TrySetResult(Dialog.InteractionResult);
        }

        public void CompleteWithTimeout(string errorMessage)
        {
            _tokenRegistration.Unregister();
            _completion.TrySetResult(Result.Fail(errorMessage, errorType: Configurator.Shared.Web.ErrorType.Timeout));
        }

        public void CompleteWithError(string errorMessage, Configurator.Shared.Web.ErrorType errorType = Configurator.Shared.Web.ErrorType.None)
        {
            _tokenRegistration.Unregister();
            _completion.TrySetResult(Result.Fail(errorMessage, errorType: errorType));
        }

        public void CompleteWithException(Exception exception)
        {
            _tokenRegistration.Unregister();
            _completion.TrySetException(exception);
        }

        public void TrySetCanceled()
        {
            _tokenRegistration.Unregister();
            _completion.TrySetCanceled();
        }

        public TimeSpan GetElapsedTime() => DateTime.UtcNow - ProcessingStarted;
    }
}
