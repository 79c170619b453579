/*
 * Banner whose BannerType is fixed to Success, tagged "success" in JSON.
 */
namespace Configurator.LayoutModels.Banners;

public class SuccessBanner : Banner
{
    public override BannerType BannerType => BannerType.Success;
}
