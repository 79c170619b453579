/*
 * Sends a raw ASCII text command on the Cmd channel and expects no reply. CreateRequest marks
 * receiving as complete, logs the command, and wraps its bytes in a Brirenex packet with the next
 * sequence number and no flag bits.
 */
using System.Text;
using Configurator.Communication.Brirenex;
using Microsoft.Extensions.Logging;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;

public class TextCommandDialog : BrirenexDialogBase
{
    private readonly string _command;

    public override DialogType DialogType => DialogType.Text;

    public override byte BrirenexChannel => (byte)BRIRENEXChannel.Cmd;

    public TextCommandDialog(string command)
    {
        // Null or empty commands are rejected here, so CreateRequest has at least one byte to
        // send.
        if(string.IsNullOrEmpty(command))
        {
            throw new ArgumentException("Command is empty", nameof(command));
        }

        _command = command;
    }

    public override byte[] CreateRequest()
    {
        // Text does not respond back
        IsReceiveCompleted = true;

        Log.LogDebug("Channel {channel} request #{requestId}==>{message}", BrirenexChannel, RequestId, _command);

        // Encoding.ASCII replaces each non-ASCII character with '?'.
        return BrirenexTransportProtocolHandler.CreateBrirenexPacket(BrirenexChannel, CommonFt.GetNextPacketSequenceNr(), BrirenexBits.None, Encoding.ASCII.GetBytes(_command));
    }

    protected override void HandleResult(RootResponse data)
    {
        throw new NotSupportedException();
    }

    protected override void HandleResult(byte[] data)
    {
        throw new NotSupportedException();
    }
}
