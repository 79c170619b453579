/*
 * Reads dynamic feature settings through the checker and replaces a missing value with an empty
 * string or collection, so callers never get null. It also turns configured VID:PID pairs into USB
 * device search patterns.
 */
using System.Diagnostics.CodeAnalysis;

using Configurator.Shared.Web.Configuration;

namespace Configurator.Base;

public static class IDynamicFeaturesCheckerExtensions
{
    // Just convenience facades
    [return: NotNull]
    public static string GetConfigurationPath(this IDynamicFeaturesChecker featuresChecker)
    {
        return featuresChecker.GetFeature<string>(DynamicFeature.ConfigurationsPath) ?? string.Empty;
    }

    [return: NotNull]
    public static string GetFtFirmwareMessageTablesFolders(this IDynamicFeaturesChecker featuresChecker)
    {
        return featuresChecker.GetFeature<string>(DynamicFeature.FtFirmwareMessageTablesFolders) ?? string.Empty;
    }

    [return: NotNull]
    public static IEnumerable<string> GetComPortVidPidSearchPatterns(this IDynamicFeaturesChecker featuresChecker)
    {
        var vidPidPairs = featuresChecker.GetFeature<string[]>(DynamicFeature.ComPortVidPidPairs) ?? Array.Empty<string>();
        // Each entry is split on ':' with trimming and empty parts dropped, and entries that don't
        // give exactly two parts are skipped. So " 0483 : 5740 " becomes USB\\VID_0483&PID_5740,
        // with both backslashes kept literally by the verbatim string.
        var searchPatterns = vidPidPairs.Select(pair => pair.Split(':', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                                        .Where(vidPidPair => vidPidPair.Length == 2)
                                        .Select(vidPidPair => $@"USB\\VID_{vidPidPair[0]}&PID_{vidPidPair[1]}");
        // The query is deferred: the feature is read right away, but splitting runs again on each
        // enumeration.
        return searchPatterns;
    }

    [return: NotNull]
    public static List<ExternalConfigurationInfo> GetLocalExperimentalConfigurations(this IDynamicFeaturesChecker featuresChecker)
    {
        return featuresChecker.GetFeature<List<ExternalConfigurationInfo>>(DynamicFeature.ExperimentalConfigurations) ?? new List<ExternalConfigurationInfo>();
    }
}
