using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Configurator.Firmware.Models.Enums;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Certificates;
using Configurator.Messaging.Models;

namespace Configurator.Communication.Tests;

/// <summary>
/// Certificates and the modem update with its progress events on the device stand-in.
/// </summary>
public class CertificateAndModemTests
{
    private static readonly CancellationToken None = CancellationToken.None;

    [Fact]
    public async Task Certificates_AreValidatedUploaded_AndListedAsPresent()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();
        rig.Current.Layout = new Layout
        {
            CertificateGroups = [new CertificateGroup { CertificateComponents = [new() { Tag = "ca.crt", AllowedExtensions = "pem, crt" }, new() { Tag = "client.key", AllowedExtensions = "key" }] }]
        };
        rig.Current.CurrentStatuses = (await rig.Executor.Status.GetInternalStatusAsync(None)).Value;
        using var key = ECDsa.Create();
        var request = new CertificateRequest("CN=test", key, HashAlgorithmName.SHA256);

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

    [Fact]
    public async Task ModemUpdate_FollowsTheDevicesProgressEvents()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();
        var path = Path.GetTempFileName();
        await File.WriteAllBytesAsync(path, new byte[5000]);
        var progress = new List<UpdateStatus>();

        var result = await rig.Firmware.UpdateModem(path, status => { lock (progress) progress.Add(status); return Task.CompletedTask; }, None);

        Assert.Equal(FirmwareUpdateResultType.Ok, result.Type);
        lock (progress) Assert.Equal([25, 50, 75], progress.Where(p => p.Stage == UpdateStages.Flasing).Select(p => p.Percentage));
    }

    /// <summary>
    /// Each file ends with a line break, as PEM files do: the parts are joined without one.
    /// </summary>
    private static NamedStream Named(string text, string fileName, string tag) => new(new MemoryStream(Encoding.ASCII.GetBytes(text + "\n")), fileName, tag);
}
