/*
 * Records where the active configuration came from, along with its publish metadata. Each SetAs
 * method sets SourceType and copies some fields of its input; any property a call does not touch
 * keeps whatever an earlier call stored.
 */
using Configurator.Base.Configuration;
using Configurator.Shared.Web.Configuration;

namespace Configurator.Configuration.ConfigurationInfo;

public class ConfigurationInfo
{
    public ConfigurationSourceType SourceType { get; private set; }
    public DateTime? PublishTime { get; private set; }
    public string? CloudVersion { get; private set; }
    public string? ExternalPath { get; private set; }
    public CommitInfo? Details { get; private set; }

    /// <summary>
    /// Besides the type, only PublishTime and Details are set; CloudVersion and ExternalPath are
    /// left unchanged.
    /// </summary>
    public void SetAsEmbedded(PublishedConfigurationDetails details)
    {
        SourceType = ConfigurationSourceType.Embedded;
        PublishTime = details.PublishTime;
        Details = details.CommitDetails;
    }

    public void SetAsCloud(PublishedConfigurationDetails details)
    {
        SourceType = ConfigurationSourceType.Cloud;
        PublishTime = details.PublishTime;
        CloudVersion = details.Version;
        Details = details.CommitDetails;
        ExternalPath = details.PathToConfiguration;
    }

    public void SetAsExperimental(PublishedConfigurationDetails details)
    {
        SourceType = ConfigurationSourceType.Experimental;
        PublishTime = details.PublishTime;
        CloudVersion = details.Version;
        Details = details.CommitDetails;
        ExternalPath = details.PathToConfiguration;
    }

    /// <summary>
    /// Only the type and path change; publish time, version and commit details stay as they were
    /// previously set.
    /// </summary>
    public void SetAsExternal(string externalPath)
    {
        SourceType = ConfigurationSourceType.External;
        ExternalPath = externalPath;
    }
}
