using Configurator.Shared.Web;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Brirenex;

/// <summary>
/// The numeric value is part of DialogIdentifier together with BrirenexChannel, so two dialogs on the
/// same channel have different identifiers only if their types differ. The values are explicit, so
/// renumbering changes every identifier built from them.
/// </summary>
public enum DialogType
{
    Message = 0,
    Text = 1,
    File = 2
}

/// <summary>
/// Defines the contract for a BRIRENEX dialog that handles communication with a device.
/// </summary>
public interface IBrirenexDialog
{
    /// <summary>
    /// Gets the BRIRENEX channel associated with this dialog.
    /// </summary>
    byte BrirenexChannel { get; }

    /// <summary>
    /// Gets the type of the dialog.
    /// </summary>
    DialogType DialogType { get; }

    /// <summary>
    /// Gets the timeout in milliseconds for this dialog interaction.
    /// </summary>
    int TimeoutMs { get; }

    /// <summary>
    /// Gets the result of the dialog interaction.
    /// </summary>
    Result InteractionResult { get; }

    /// <summary>
    /// Gets the unique identifier for this dialog,
    /// <see cref="BrirenexChannel"/> concatenated with <see cref="DialogType"/>
    /// </summary>
    string DialogIdentifier { get; }

    /// <summary>
    /// Gets a value indicating whether the dialog receive operation has completed.
    /// </summary>
    bool IsReceiveCompleted { get; }

    /// <summary>
    /// Gets the request identifier.
    /// </summary>
    uint RequestId { get; }

    /// <summary>
    /// Creates a BRIRENEX Request.
    /// </summary>
    /// <returns>A byte array containing the request data.</returns>
    byte[] CreateRequest();

    /// <summary>
    /// Processes a response message if it is expected by this dialog.
    /// </summary>
    /// <param name="data">The root response to process.</param>
    void WriteResponse(RootResponse data);

    /// <summary>
    /// Sets an error on the interaction result with the specified error message.
    /// </summary>
    /// <param name="errorMessage">The error message to set.</param>
    void SetError(string errorMessage);

    /// <summary>
    /// Processes a response if it is expected by this dialog.
    /// </summary>
    /// <param name="data">The response data to process.</param>
    void WriteResponse(byte[] data);
}
