/*
 * Banner whose BannerType is fixed to Error, tagged "error" in JSON.
 */
namespace Configurator.LayoutModels.Banners;

public class ErrorBanner : Banner
{
    public override BannerType BannerType => BannerType.Error;
}
