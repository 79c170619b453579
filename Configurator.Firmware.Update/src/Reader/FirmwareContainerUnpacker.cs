/*
 * Loads a firmware container from the configured file path and post-processes the image. With
 * BlueNrg set, the image must pass BlueNRG validation, and the container takes the parsed version.
 * Otherwise, if minification is supported, the image is minified. BlueNrg takes precedence over
 * minification. Every failure is logged and yields null rather than an exception.
 */
namespace Configurator.Firmware.Update.Reader;

using Configurator.Base;
using Configurator.Firmware.Models;
using Microsoft.Extensions.Logging;
using Jalterex.Firmware;

internal static class FirmwareContainerUnpacker
{
    private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();

    /// <inheritdoc />
    public static IFirmwareContainer? GetFirmwareFrameContainer(FirmwareConfiguration configuration)
    {
        FrameContainer fwContainer;
        
        try
        {
            Log.LogInformation("Reading firmware from `{FilePath}`", configuration.FilePath);
            fwContainer = ContainerLoader.FromFile(configuration.FilePath);
            
            if (configuration.BlueNrg)
            {
                var validator = new BlueNrgValidator(fwContainer.Image.Array!);
                if (!validator.ValidateFile())
                {
                    Log.LogError("Invalid file");
                    // A failed validation is not an exception, so it returns here rather than
                    // through the catch.
                    return null;
                }
                
                fwContainer = validator.ExtractBlueNrgContainer(fwContainer);
            } 
            else if (configuration.SupportXimMinification)
            {
                Log.LogInformation("Firmware can be minified. Original firmware image size is {FwImageByteCount} bytes", fwContainer.Image.Count);
                // If minification fails with InvalidOperationException, the original container
                // comes back, so both logged sizes can match.
                fwContainer = XimMinificator.ExtractMinifiedContainer(fwContainer);
                Log.LogInformation("Firmware image size after minification is {FwImageByteCount} bytes", fwContainer.Image.Count);
            }
        }
        catch (Exception ex)
        {
            // This catch covers the loader, the validator construction and the minifier.
            Log.LogError(ex, "Unable to load firmware image from `{FilePath}`", configuration.FilePath);
            return null;
        }
        
        return new FrameContainerWrapper(fwContainer);
    }
}
