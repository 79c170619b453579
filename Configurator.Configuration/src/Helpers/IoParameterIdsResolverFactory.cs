/*
 * Chooses the IO parameter id resolver for a device family. FT and FTC get the FT offsets and
 * every other family falls back to FMB; both resolvers are shared instances with no fields.
 */
using Configurator.Base.Device;

namespace Configurator.Configuration.Helpers;

public static class IoParameterIdsResolverFactory
{

    public static IIoParameterIdsResolver GetResolver(DeviceFamily deviceFamily) {
        return deviceFamily switch {
            DeviceFamily.FT or DeviceFamily.FTC => FtResolver,
            _ => FmbResolver
        };
    }

    private static readonly IIoParameterIdsResolver FmbResolver = new FmbIoParameterIdsResolver();
    private static readonly IIoParameterIdsResolver FtResolver = new FtIoParameterIdsResolver();
}
