using Configurator.Base.Configuration;

namespace Configurator.Configuration.ConfigurationInfo;

/// <summary>
/// Represents information about a published configuration including when it was published,
/// the git commit details, software version, and configuration file path.
/// </summary>
/// <param name="PublishTime">The date and time when the configuration was published. Null if the configuration has not been published</param>
/// <param name="CommitDetails">Git commit information including commit hash, author, and timestamp</param>
/// <param name="Version">The version of the configurator from the configuration</param>
/// <param name="PathToConfiguration">The path used to load the configuration</param>
public record PublishedConfigurationDetails(DateTime? PublishTime, CommitInfo CommitDetails, string Version = null, string PathToConfiguration = null)
{
	#region Public Properties

	/// <summary>
	/// Gets the date and time when the configuration was published.
	/// </summary>
	public DateTime? PublishTime { get; init; } = PublishTime;

	/// <summary>
	/// Gets the git commit information including commit hash, author, and timestamp.
	/// </summary>
	public CommitInfo CommitDetails { get; init; } = CommitDetails;

	/// <summary>
	/// Gets the software version of the configurator that loaded the configuration
	/// </summary>
	public string Version { get; init; } = Version;

	/// <summary>
	/// Gets the path used to load the configuration.
	/// </summary>
	public string PathToConfiguration { get; init; } = PathToConfiguration;

	#endregion
}
