using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Certificates;

namespace Configurator.Communication.Tests;

/// <summary>
/// Certificates on the device stand-in: validated, uploaded and listed.
/// </summary>
public class CertificateTests
{
    private static readonly CancellationToken None = CancellationToken.None;

    [Fact]
    public async Task CertificatesAreValidatedUploadedAndListedAsPresent()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();
        // One group with two tags. "pem" is among ca.crt's allowed extensions, so ca.pem may fill
        // it.
        rig.Current.Layout = new Layout
        {
            CertificateGroups = [new CertificateGroup { CertificateComponents = [new() { Tag = "ca.crt", AllowedExtensions = "pem, crt" }, new() { Tag = "client.key", AllowedExtensions = "key" }] }]
        };
        rig.Current.CurrentStatuses = (await rig.Executor.Status.GetInternalStatusAsync(None)).Value;
        using var key = ECDsa.Create();
        var request = new CertificateRequest("CN=test", key, HashAlgorithmName.SHA256);

        // Validity ended a day ago, so validation must fail.
        var expired = rig.Certificates.ValidateCertificate(Named(request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-2), DateTimeOffset.Now.AddDays(-1)).ExportCertificatePem(), "ca.pem", "ca.crt"));
        var uploaded = await rig.Certificates.UploadCertificatesAsync(
        [
            Named(request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)).ExportCertificatePem(), "ca.pem", "ca.crt"),
            Named(key.ExportPkcs8PrivateKeyPem(), "client.key", "client.key"),
        ], None);
        var groups = await rig.Certificates.GetCertificateInfoAsync(null!, None);

        Assert.True(expired.IsFailure);
        Assert.True(uploaded.IsSuccess, uploaded.Error);
        var entries = Assert.Single(groups.Value).Entries;
        Assert.All(entries, entry => Assert.True(entry.IsPresent && entry.IsValid));
        Assert.IsType<CertificateInfo>(entries[0]);
    }

    /// <summary>
    /// Each file ends with a line break, as PEM files do: the parts are joined without one.
    /// </summary>
    private static NamedStream Named(string text, string fileName, string tag) => new(new MemoryStream(Encoding.ASCII.GetBytes(text + "\n")), fileName, tag);
}
