/*
 * Base banner model. System.Text.Json writes a "success", "info" or "error" type discriminator for
 * the three registered subclasses.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Localization;

namespace Configurator.LayoutModels.Banners;

[JsonDerivedType(typeof(SuccessBanner), "success")]
[JsonDerivedType(typeof(InfoBanner), "info")]
[JsonDerivedType(typeof(ErrorBanner), "error")]
public class Banner : Localized
{
    public virtual BannerType BannerType { get; }
}
