/*
 * Declares a single entry point that accepts one FileChannelData message for file transfer
 * handling.
 */
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Brirenex.Files;

public interface IFileTransmitter
{
    void ProcessFileData(FileChannelData data);
}
