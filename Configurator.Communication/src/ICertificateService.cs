using Configurator.Data.Common.Interfaces;
using Configurator.Shared.Web;

namespace Configurator.Communication;

/// <summary>
/// Certificates are uploaded as a list of named streams, and each one is validated before it is
/// sent. ValidateCertificate checks a single certificate synchronously without contacting the
/// device. Certificate info is read from the supplied IDataService and returned grouped.
/// </summary>
public interface ICertificateService
{
    /// <summary>
    /// Validates and uploads user certificate to the device.
    /// </summary>
    /// <param name="certificates">Cert files to upload</param>
    /// <returns>Error result if something went wrong, otherwise success.</returns>
    Task<Result> UploadCertificatesAsync(List<NamedStream> certificates, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously retrieves information about the certificates.
    /// </summary>
    /// <param name="dataService">Data service with certificate data.</param>
    /// <param name="cancellationToken">A cancellation token to monitor for cancellation requests.</param>
    /// <returns>
    /// Task representing the asynchronous operation.
    /// Returns error result if something went wrong, otherwise the certificate group information.
    /// </returns>
    Task<Result<List<CertificateGroupInfo>>> GetCertificateInfoAsync(IDataService dataService, CancellationToken cancellationToken);

    /// <summary>
    /// Validates the specified certificate.
    /// </summary>
    Result ValidateCertificate(NamedStream certificate);
}
