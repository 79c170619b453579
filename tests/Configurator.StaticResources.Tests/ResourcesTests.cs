using System.Reflection;
using Xunit;

namespace Configurator.StaticResources.Tests;

public class ResourcesTests
{
    [Fact]
    public void FormatString_LoadsFromEmbeddedResourcesAndFormats()
    {
        var text = string.Format(Resources.CertificateExpiredErrorFmt2, "root.pem", "Root CA");

        Assert.Equal("Certificate Root CA (root.pem) has expired.", text);
    }

    [Fact]
    public void EveryStringProperty_ResolvesToAValue()
    {
        var missing = typeof(Resources).GetProperties(BindingFlags.Public | BindingFlags.Static)
            .Where(p => p.PropertyType == typeof(string) && p.GetValue(null) is null)
            .Select(p => p.Name)
            .ToList();

        Assert.Empty(missing);
    }
}
