/*
 * Banner whose BannerType is fixed to Info, tagged "info" in JSON.
 */
namespace Configurator.LayoutModels.Banners;

public class InfoBanner : Banner
{
    public override BannerType BannerType => BannerType.Info;
}
