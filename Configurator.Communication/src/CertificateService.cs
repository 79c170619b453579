/*
 * Reads certificate status from the connected device and uploads new certificate files to it.
 * GetCertificateInfoAsync runs a GetCertificatesDialog, keeps only entries whose tag appears among
 * the layout's certificate components, groups them and builds localized group and entry
 * descriptions. UploadCertificatesAsync checks device support, validates each NamedStream, merges
 * them into one buffer with "# Name" header lines, uploads it as a certificate file, then runs
 * ProcessCertificatesDialog and maps a device rejection back to the failing certificate's name.
 * Both paths use _device.Layout: without it no extension is allowed, so every upload fails
 * validation.
 */
using Configurator.Base;
using Configurator.Communication.CommandExecutors;
using Configurator.Communication.Dialogs;
using Configurator.Communication.Extensions;
using Configurator.Data.Common.Interfaces;
using Configurator.Device;
using Configurator.Device.Status;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Certificates;
using Configurator.Shared.Web;
using Configurator.StaticResources;
using Localization.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication;

public class CertificateService : ICertificateService
{
    /// <summary>
    /// Localization key patterns filled with a group or certificate tag, e.g. group "Web" gives the
    /// key "CertificateGroupName_Web".
    /// </summary>
    private const string CertificateGroupLocalizationKeyFmt = "CertificateGroupName_{0}";
    private const string CertificateLocalizationKeyFmt = "CertificateName_{0}";
    private const string CertificateGroupDescriptionLocalizationKeyFmt = "CertificateGroup_{0} (Description)";

    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

    private readonly CurrentDevice _device;
    private readonly ICommunication _communication;
    private readonly IConfigurationTranslatorFactory _translatorFactory;

    public CertificateService(CurrentDevice device, ICommunication communication, IConfigurationTranslatorFactory translatorFactory)
    {
        _device = device;
        _communication = communication;
        _translatorFactory = translatorFactory;
    }

    /// <summary>
    /// Fails before any device traffic if the device is disconnected or its layout has no
    /// certificate groups; otherwise the result is built from the dialog's answer filtered by the
    /// layout.
    /// </summary>
    public virtual async Task<Result<List<CertificateGroupInfo>>> GetCertificateInfoAsync(IDataService dataService, CancellationToken cancellationToken)
    {
        if (!_device.Connected)
            return Result.Fail<List<CertificateGroupInfo>>(Resources.DeviceNotConnected);

        if (_device.Layout?.CertificateGroups is null)
            return Result.Fail<List<CertificateGroupInfo>>(Resources.GetLayoutFail);

        var getCertInfoDialog = new GetCertificatesDialog();

        var processResult = await _communication.ProcessDialog(getCertInfoDialog, cancellationToken);

        if (processResult.IsFailure)
            return Result.Fail<List<CertificateGroupInfo>>(processResult.Error);

        var translator = _translatorFactory.GetConfigurationTranslator(_device.DeviceFamily, _device.SpecId);

        // Tags of every component in every layout group; device entries whose tag is not among
        // them are dropped, so only layout-known certificates are shown.
        var layoutCertGroupTags = _device.Layout.CertificateGroups.SelectMany(g => g.CertificateComponents).Select(c => c.Tag).ToHashSet();
        var certificates = getCertInfoDialog.Certificates.Where(cert => layoutCertGroupTags.Contains(cert.Tag)).ToArray();

        // Distinct groups of the remaining certificates; each becomes one CertificateGroupInfo
        // holding its matching entries.
        var certGroups = certificates.Select(cert => cert.Group).ToHashSet();

        var certGroupsInfo = certGroups
            .Select(group =>
            {
                var certs = certificates.Where(cert => cert.Group == group);
                var certGroupTag = group.ToString();
                var certGroupDescription = GetCertificateGroupDescription(translator, certGroupTag);
                return new CertificateGroupInfo(GetCertificateGroupName(translator, certGroupTag), certGroupTag, certGroupDescription, certs
                    .Select(cert =>
                    {
                        // The tag doubles as the file name, and its "crt" ending decides below
                        // whether a dated certificate or a plain entry is built.
                        var filename = cert.Tag;
                        var name = GetCertificateName(translator, filename);
                        // Status NotExist marks a missing or unusable entry; every other status counts
                        // as valid.
                        var valid = cert.Status != CertificateStatus.NotExist;
                        var allowedExtensions = GetAllowedExtensionsForCertComponent(cert.Tag)?.ToArray() ?? Array.Empty<string>();

                        // Only crt entries carry validity dates, read as Unix seconds, e.g. 0
                        // becomes 1970-01-01 00:00 UTC.
                        if (filename.EndsWith("crt", StringComparison.OrdinalIgnoreCase))
                        {
                            return new CertificateInfo(name, filename, valid,
                                DateTimeOffset.FromUnixTimeSeconds(Convert.ToInt64(cert.ValidTimestamp)),
                                DateTimeOffset.FromUnixTimeSeconds(Convert.ToInt64(cert.ExpiresTimestamp)),
                                allowedExtensions);
                        }

                        // Non-crt entries have no dates and always get true as their third
                        // argument.
                        return new EntryInfo(name, filename, true, valid, allowedExtensions);
                    }).ToArray());
            })
            .ToList();

        return Result.Ok(certGroupsInfo);
    }

    /// <summary>
    /// Steps run in a fixed order: device check, validation, merge, upload. Cancellation between
    /// them throws OperationCanceledException rather than returning a failed Result.
    /// </summary>
    public async Task<Result> UploadCertificatesAsync(List<NamedStream> certificates, CancellationToken cancellationToken)
    {
        var deviceCheck = CanUploadCertificates();
        if (deviceCheck.IsFailure)
            return deviceCheck;
        cancellationToken.ThrowIfCancellationRequested();
        var validationResult = ValidateCertificates(certificates);
        if (validationResult.IsFailure)
            return validationResult;

        cancellationToken.ThrowIfCancellationRequested();

        var concatenatedCerts = MergeCertificates(certificates);

        cancellationToken.ThrowIfCancellationRequested();

        // Names are passed in the same order as the merged buffer so that the device's failed
        // index can be mapped back to a name.
        return await UploadCertificatesAsync(concatenatedCerts, certificates.Select(cert => cert.Name).ToArray(), cancellationToken);
    }

    /// <summary>
    /// Checks run in order (extension, readable non-empty stream, name) and the first failure is
    /// returned. Extensions come from the layout component whose tag equals certificate.Name; an
    /// unknown name or missing layout gives an empty set, so the extension check fails and the
    /// message lists no extensions.
    /// </summary>
    public Result ValidateCertificate(NamedStream certificate)
    {
        var allowedFileExtensions = GetAllowedExtensionsForCertComponent(certificate.Name) ?? new HashSet<string>();

        if (!allowedFileExtensions.Any(ext => certificate.Filename.EndsWith(ext, StringComparison.OrdinalIgnoreCase)))
        {
            return Result.Fail(string.Format(Resources.InvalidFileTypeFormat, string.Join(", ", allowedFileExtensions)));
        }

        if (certificate.Stream is null || !certificate.Stream.CanRead || certificate.Stream.Length == 0)
        {
            return Result.Fail(string.Format(Resources.CertificateInvalidErrorFmt1, certificate.Filename));
        }

        if (string.IsNullOrWhiteSpace(certificate.Name))
        {
            return Result.Fail(string.Format(Resources.CertificateTypeNotProvidedFmt1, certificate.Filename));
        }

        // The Name, not the Filename, decides whether the X.509 check runs, e.g. Name "ca.crt"
        // with Filename "ca.pem" is still parsed.
        if (!certificate.Name.EndsWith("crt", StringComparison.OrdinalIgnoreCase))
        {
            return Result.Ok();
        }

        // Extra validation only for crt
        var certBytes = new byte[certificate.Stream.Length];
        // Reads until the buffer of Stream.Length bytes is full or the stream ends, however few bytes
        // each read returns.
        certificate.Stream.ReadAtLeast(certBytes, certBytes.Length, throwOnEndOfStream: false);
        // Rewinds so that MergeCertificates later copies the whole content; without it CopyTo
        // would start at the end and copy nothing.
        certificate.Stream.Seek(0, SeekOrigin.Begin);

        try
        {
            var cert = new X509Certificate2(certBytes);
            // NotAfter is compared with local time; only expiry is checked, so a certificate whose
            // validity has not yet started passes.
            if (cert.NotAfter < DateTime.Now)
            {
                Logger.LogWarning("Certificate of type {CertificateType}, file: {CertificateFilename} is expired",
                    certificate.Name, certificate.Filename);
                return Result.Fail(string.Format(Resources.CertificateExpiredErrorFmt2, certificate.Filename, certificate.Name));
            }
        }
        catch (System.Security.Cryptography.CryptographicException ex)
        {
            Logger.LogError(ex, "Failed to validate certificate of type {CertificateType}, file: {CertificateFilename}",
                certificate.Name, certificate.Filename);
            // A CryptographicException means the bytes could not be read as a certificate and is
            // reported as invalid; any other exception is reported as a parse error.
            return Result.Fail(string.Format(Resources.CertificateInvalidErrorFmt1, certificate.Filename));
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to parse certificate of type {CertificateType}, file: {CertificateFilename}",
                certificate.Name, certificate.Filename);
            return Result.Fail(string.Format(Resources.CertificateParseErrorFmt2, certificate.Filename, certificate.Name));
        }

        return Result.Ok();
    }

    /// <summary>
    /// Get translation for provided certificate group (or group tag if translation is not available)
    /// </summary>
    /// <param name="translator"></param>
    /// <param name="certificateGroup"></param>
    /// <returns></returns>
    private static string GetCertificateGroupName(IConfigurationTranslator translator, string certificateGroup)
    {
        return translator.GetString(string.Format(CertificateGroupLocalizationKeyFmt, certificateGroup), certificateGroup);
    }

    /// <summary>
    /// Get translation for provided certificate (or certificate tag if translation is not available)
    /// </summary>
    /// <param name="translator"></param>
    /// <param name="certificate"></param>
    /// <returns></returns>
    private static string GetCertificateName(IConfigurationTranslator translator, string certificate)
    {
        return translator.GetString(string.Format(CertificateLocalizationKeyFmt, certificate), certificate);
    }

    /// <summary>
    /// Get translation for certificate group description (or group tag if translation is not available)
    /// </summary>
    /// <param name="translator"></param>
    /// <param name="certificateGroup"></param>
    /// <returns></returns>
    private static string GetCertificateGroupDescription(IConfigurationTranslator translator, string certificateGroup)
    {
        return translator.GetString(string.Format(CertificateGroupDescriptionLocalizationKeyFmt, certificateGroup), certificateGroup);
    }

    /// <summary>
    /// Checks whether the device supports certificates and it's in a state where certificates are available.
    /// </summary>
    /// <returns>Result with error if any</returns>
    protected virtual Result CanUploadCertificates()
    {
        if (!_device.Connected)
        {
            return Result.Fail(Resources.DeviceNotConnected);
        }

        // Passes only for an FtDeviceStatus whose feature block supports both certificate listing
        // and upload; any other status type or a missing feature block fails.
        if (_device.CurrentStatuses is not FtDeviceStatus ftStatus
            || ftStatus.SwFeatures?.CertificateFeatures is not { } features
            || !features.AreCertificateInfoListingSupported
            || !features.AreCertificatesUploadSupported)
        {
            return Result.Fail(Resources.CertificateUploadNotSupported);
        }

        return Result.Ok();
    }

    protected virtual async Task<Result> UploadCertificatesAsync(ReadOnlyMemory<byte> certificate, string[] certificateNames, CancellationToken cancellationToken)
    {
        // The whole merged buffer goes up as one certificate file with an empty name; the device
        // acts on it only through the ProcessCertificatesDialog that follows.
        var uploadResult = await _communication.Files.UploadFileToDevice(certificate, string.Empty, FileType.Certificate, cancellationToken);
        if (uploadResult.IsFailure)
        {
            return uploadResult;
        }

        var processDialog = new ProcessCertificatesDialog();
        var processResult = await _communication.ProcessDialog(processDialog, cancellationToken);

        if (processResult.IsFailure)
        {
            return processResult;
        }

        // The dialog itself can succeed while the device rejects the content; a non-zero ErrorCode
        // marks that, and FailedIndex says which certificate.
        if (processDialog.ResultCode.ErrorCode is not 0)
        {
            Logger.LogError("Certificate no. {CertificateNo} was rejected by the device: {ErrorCode} (CAT: {Category})",
                processDialog.FailedIndex, processDialog.ResultCode.ErrorCode, processDialog.ResultCode.Category);
            // The message is the certificate-specific text, a period, then the localized result
            // code.
            return Result.Fail($"{GetCertificateUploadError(certificateNames, processDialog.FailedIndex)}.{processDialog.ResultCode.Localize()}");
        }

        return Result.Ok();
    }

    /// <summary>
    /// Splits the component's comma list, trimming entries and dropping empty ones, e.g. "crt,
    /// pem," gives {"crt", "pem"}. Returns null when there is no layout or no component with that
    /// tag.
    /// </summary>
    private HashSet<string>? GetAllowedExtensionsForCertComponent(string tag)
    {
        var layout = _device.Layout;

        if (layout is null)
        {
            return null;
        }

        var component = layout.CertificateGroups
            .SelectMany(g => g.CertificateComponents)
            .FirstOrDefault(c => c.Tag == tag);

        if (component is null)
        {
            return null;
        }

        return component.AllowedExtensions.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToHashSet();
    }

    private string GetCertificateUploadError(string[] certificateNames, int certificateNo)
    {
        // certificateNo is 1-based, and 0 means no single certificate was named, so a generic
        // message is used.
        if (certificateNo == 0)
        {
            return Resources.CertificatesWereRejected;
        }

        var translator = _translatorFactory.GetConfigurationTranslator(_device.DeviceFamily, _device.SpecId);

        // Maps the index to the uploaded order, e.g. 2 with names ["a.crt", "b.key"] gives
        // "b.key"; an index past the end gives an empty name.
        var certName = certificateNo <= certificateNames.Length ? certificateNames[certificateNo - 1] : string.Empty;

        // Unlike GetCertificateName, the fallback here is the localized "Unknown", not the raw
        // name.
        var certificateName = translator.GetString(string.Format(CertificateLocalizationKeyFmt, certName), Resources.Unknown);

        return string.Format(Resources.CertificateWasRejectedFmt1, certificateName);
    }

    private Result ValidateCertificates(List<NamedStream> certificates)
    {
        // An empty list is rejected outright; otherwise validation stops at the first certificate
        // that fails.
        if (certificates.Count == 0)
        {
            return Result.Fail(Resources.NoCertificatesProvided);
        }

        foreach (var certificate in certificates)
        {
            var result = ValidateCertificate(certificate);

            if (result.IsFailure)
            {
                return result;
            }
        }

        return Result.Ok();
    }

    /// <summary>
    /// Concatenates all certificates into one with aptly named separators ("# Cert_Name" + new line, followed by the certificate)
    /// </summary>
    /// <param name="certificates"></param>
    /// <returns></returns>
    private static ReadOnlyMemory<byte> MergeCertificates(List<NamedStream> certificates)
    {
        using var concatenatedStream = new MemoryStream();
        // Environment.NewLine depends on the host OS, "\r\n" on Windows and "\n" elsewhere, so the
        // separator bytes differ by platform.
        var lineEnding = Encoding.ASCII.GetBytes(Environment.NewLine);
        foreach (var cert in certificates)
        {
            // ASCII encoding yields one byte per character, so Name.Length + 2 is exactly the
            // header length, e.g. "# root.crt" is 10 bytes.
            concatenatedStream.Write(Encoding.ASCII.GetBytes("# " + cert.Name), 0, cert.Name.Length + 2); // Name + Prefix
            concatenatedStream.Write(lineEnding, 0, lineEnding.Length);
            // Copies from the stream's current position, relying on the rewind done during
            // validation; no newline is written after the content, so the next header follows the
            // previous certificate's last byte directly.
            cert.Stream.CopyTo(concatenatedStream);
        }
        // ToArray copies the bytes out, so the returned memory remains valid after the stream is
        // disposed.
        return concatenatedStream.ToArray();
    }
}
