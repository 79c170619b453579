/*
 * Holds the caption, description and tooltip texts for one identified item.
 */
namespace Localization.Client
{
	public class Translation
	{
		public string Id { get; set; } = string.Empty;

		public string? Caption { get; set; }

		public string? Description { get; set; }

		public string? Tooltip { get; set; }
	}
}
