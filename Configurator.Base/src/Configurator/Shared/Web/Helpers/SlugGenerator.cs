using Slugify;

namespace Configurator.Shared.Web.Helpers;

public static class SlugGenerator
{
    private static readonly SlugHelper Helper = new();

    /// <summary>
    /// A URL-safe name made of a name and a discriminator, e.g. ("Frame Name", "3") gives "frame-name-3".
    /// </summary>
    public static string Generate(string name, string discriminator) => Helper.GenerateSlug($"{name} {discriminator}");
}
