namespace Configurator.Communication.Models.FileTransfer;

/// <summary>
/// Transfer position within one file as the current chunk out of the total chunk count.
/// </summary>
public class FileChunkTransferStatus
{
    public int CurrentChunk { get; private set; }
    public int ChunksCount { get; private set; }

    public FileChunkTransferStatus(int currentChunk, int chunksCount)
    {
        CurrentChunk = currentChunk;
        ChunksCount = chunksCount;
    }
}

/// <summary>
/// Returns Task, so progress handlers can await work and observe cancellation.
/// </summary>
public delegate Task FileChunkTransferStatusDelegate(FileChunkTransferStatus chunkTransferStatus, CancellationToken ct);
