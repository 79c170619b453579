/*
 * Defines numbered optional features and an inspector, built on IDynamicFeaturesChecker, that
 * reports whether a given feature is enabled.
 */
using System.Text.Json.Serialization;
using Configurator.Base;

namespace Configurator.Configuration.Models;

public enum OptionalFeatures
{
    BundleUpdate = 1,
    FeltLib = 2
}


public interface IFeatureInspector : IDynamicFeaturesChecker
{
    bool IsFeatureEnabled(OptionalFeatures feature);
}
