/*
 * Base for proto dialogs: it holds an optional RootRequest, stamps it with an automatically drawn
 * request id, and serializes it for sending. WriteResponse runs the overridable IsResponseValid
 * check; valid data goes to HandleResult, while invalid data only marks the dialog finished, so
 * the communicator completes it with whatever failure the check recorded. InteractionResult starts
 * as Ok and keeps the first failure set.
 */
using Configurator.Base;
using Google.Protobuf;
using Microsoft.Extensions.Logging;
using System.Text;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Brirenex;

public abstract class BrirenexDialogBase : IBrirenexDialog
{
    protected readonly ILogger Log;

    protected BrirenexDialogBase()
    {
        // The logger name uses the runtime type and the request id as they stand when this
        // constructor runs.
        Log = LoggingFacade.GetLogger(DialogIdentifier);
    }

    public string DialogIdentifier => $@"{GetType().FullName}#{RequestId}";
    public virtual byte BrirenexChannel => (byte)BRIRENEXChannel.PbCmd;
    public virtual DialogType DialogType => DialogType.Message;
    public virtual int TimeoutMs => 30 * 1000;
    public bool IsReceiveCompleted { get; protected set; } = false;
    protected RootRequest? RequestMessage { get; init; }
    public Shared.Web.Result InteractionResult { get; protected set; } = Shared.Web.Result.Ok();
    /// <summary>
    /// Each instance draws a new id at construction; init lets derived types supply their own.
    /// </summary>
    public uint RequestId { get; protected init; } = CommonFt.GetNextRequestId();

    public virtual byte[] CreateRequest()
    {
        if (RequestMessage is not null)
        {
            // Stamping the id here makes the device's response carry the same key the communicator
            // registered the dialog under.
            RequestMessage.RequestId = RequestId;
            Log.LogDebug(@"Channel {channel} request #{requestId}==>{message}", BrirenexChannel, RequestId, MessageSanitizer.Format(RequestMessage));
            return RequestMessage.ToByteArray();
        }

        // Without a request message, an empty byte array is sent.
        return [];
    }

    protected virtual bool IsResponseValid(RootResponse data)
    {
        return true;
    }

    protected virtual bool IsResponseValid(byte[] data)
    {
        return true;
    }

    public void WriteResponse(RootResponse data)
    {
        Log.LogDebug(@"Channel {channel} response #{requestId}==>{message}", BrirenexChannel, data.RequestId, MessageSanitizer.Format(data));

        // An invalid response ends the dialog at once; any failure is left in InteractionResult by
        // the override.
        if (IsResponseValid(data))
            HandleResult(data);
        else
            IsReceiveCompleted = true;
    }

    public void WriteResponse(byte[] data)
    {
        Log.LogDebug(@"Channel {channel} response #{requestId}==>{message}", BrirenexChannel, RequestId, Encoding.ASCII.GetString(data));

        if (IsResponseValid(data))
            HandleResult(data);
        else
            IsReceiveCompleted = true;
    }

    public void SetError(string errorMessage)
    {
        // Only the first error is kept; later calls do nothing once the result has failed.
        if (InteractionResult.IsSuccess)
            InteractionResult = Shared.Web.Result.Fail(errorMessage);
    }

    /// <summary>
    /// Dialogs that take raw text replies must override this.
    /// </summary>
    protected virtual void HandleResult(byte[] data)
    {
        throw new NotSupportedException("Use proto messages");
    }

    protected abstract void HandleResult(RootResponse data);
}
