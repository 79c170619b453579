/*
 * Size limits shared by Brirenex messaging, file transfer and the protocol handler's receive
 * buffer.
 */
namespace Configurator.Communication.Brirenex;

public static class BrirenexConstants
{
    public const int MaxParametersWriteMessageSize = 512;
    public const ulong PreferredFileTransferChunkSize = 1024;
    public const ulong PreferredFileTransferBytesBeforeAck = 8192;
    public static readonly int HandlerBufferSize = 32768;
}
