namespace MetadataGenerator.Models.Layout.Banners;

/// <summary>
/// A message shown at the top of a menu item; the subtype gives its kind.
/// </summary>
public class Banner : Localized
{
}

public class ErrorBanner : Banner
{
}

public class SuccessBanner : Banner
{
}

public class InfoBanner : Banner
{
}
