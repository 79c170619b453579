using System.Text.Json.Serialization;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Device.Status
{
    // Sections of the device status that each platform fills with its own values; the JSON writer
    // writes the values of the platform's record, as for the sockets.
    [JsonDerivedType(typeof(FtGnssLocationStatus))]
    public record GnssLocationStatus;

    [JsonDerivedType(typeof(FtGnssStatus))]
    public record GnssStatus;

    [JsonDerivedType(typeof(FtSimSecurityStatus))]
    public record SimSecurityStatus;

    [JsonDerivedType(typeof(FtStorageStatus))]
    public record StorageStatus;

    /// <summary>
    /// The IO values of the device by IO id, from the base, OBD and CAN IO element lists.
    /// </summary>
    public class IoStatuses : Dictionary<uint, STParamIOElements.Types.STParamIOValue>
    {
        public IoStatuses()
        {
        }

        public IoStatuses(IDictionary<STParameter.ParamOneofCase, STParameter> statuses)
        {
            foreach (var ioCase in new[] { STParameter.ParamOneofCase.IoElementsBase, STParameter.ParamOneofCase.IoElementsObd, STParameter.ParamOneofCase.IoElementsCan })
            {
                if (!statuses.TryGetValue(ioCase, out var parameter) || parameter is null)
                    continue;

                var elements = ioCase switch
                {
                    STParameter.ParamOneofCase.IoElementsBase => parameter.IoElementsBase,
                    STParameter.ParamOneofCase.IoElementsObd => parameter.IoElementsObd,
                    _ => parameter.IoElementsCan
                };
                foreach (var ioValue in elements.IoElements)
                    this[ioValue.Id] = ioValue;
            }
        }
    }
}

namespace Configurator.Device.Status.Sockets
{
    [JsonDerivedType(typeof(FtSocketsModel))]
    public abstract record SocketsModelBase;
}
