using Configurator.Shared.Web.Localization;
using System.Globalization;


namespace Localization;

/// <summary>Provides the <see cref="SetCurrentCultureScope(ILocalizationProvider)"/> extension method.
/// See <see cref="CurrentCultureScope"/> for details.
/// </summary>
public static class ILocalizationProviderExtensions
{
	/// <summary>Sets the culture defined by the given <see cref="ILocalizationProvider.CurrentCulture"/>
	/// to the <see cref="CultureInfo.CurrentCulture"/> property.
	/// <para>
	/// To be used in <b>using</b> blocks.
	/// Restores the orginal culture set in <see cref="CultureInfo.CurrentCulture"/> after its disposal.
	/// </para>
	/// </summary>
	/// <param name="localizationProvider">The object to obtain the culture from.</param>
	/// <returns>An object that one has to dipose to restore the original culture.</returns>
	public static CurrentCultureScope SetCurrentCultureScope(this ILocalizationProvider localizationProvider)
	{
		// The scope captures the provider's culture at this call; later changes to the provider do
		// not affect an open scope. The caller owns the returned object and must dispose it, or
		// the thread keeps the provider's culture.
		return new CurrentCultureScope(localizationProvider.CurrentCulture);
	}
}
