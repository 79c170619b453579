/*
 * Asynchronous callback that receives a FileTransferStatus and cancellation token, returning a
 * Task callers await.
 */
using Configurator.Shared.Web;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Models.FileTransfer;

public delegate Task FileTransferStatusDelegate(FileTransferStatus transferStatus, CancellationToken ct);
