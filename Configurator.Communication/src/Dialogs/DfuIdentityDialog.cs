/*
 * Asks the device for identity metadata of its firmware images of every type, and keeps the
 * entries from the single expected DfuIdentity reply.
 */
using Configurator.Communication.Brirenex;


using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class DfuIdentityDialog : BrirenexDialogSingleResponse
{
    /// <summary>
    /// Starts empty, so callers see no entries instead of null before a reply.
    /// </summary>
    public DfuIdentity[] DfuIdentities { get; private set; } = [];

    public DfuIdentityDialog()
        : base(RootResponse.ResponseOneofCase.DfuIdentity)
    {
        // ImageTypeAny covers all image types in one request.
        RequestMessage = new RootRequest
        {
            DfuIdentity = new DfuIdentityRequest
            {
                ImgType = DfuIdentityImgType.ImageTypeAny
            }
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        // Copied to an array so the result does not share the reply's repeated field.
        DfuIdentities = [.. data.DfuIdentity.IdentityMetainfo];
    }
}
