using Configurator.ParameterEditor.Models.Response;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;

namespace Configurator.Configuration;

public interface IParametersEditingService
{
    /// <summary>
    /// Takes int parameter ids. Geofence parameters, keyed by string ids, go through
    /// GeofenceParameterEditing.
    /// </summary>
    Task<Result<DtResponse>> UpdateParametersAsync(int configurationId, List<RawParameter<int>> parameters,
        bool skipNotExisting, bool skipErrors, bool includeAllFails, bool convertValues, CancellationToken cancellationToken = default);
}
