/*
 * Groups CommitInfo records with the file name constant used for them.
 */
namespace Configurator.Base.Configuration;

public record PlatformsCommitInfo(CommitInfo[] Configurations)
{
    public const string CommitInfoFileName = "commit-hashes.json";
}
