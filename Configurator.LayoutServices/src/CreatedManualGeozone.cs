/*
 * A manual geozone that also carries initial generated values: visibilities, geofence parameters
 * keyed by string id, and device parameters keyed by int id. One constructor takes these values
 * directly from a DtResponse. The other rebuilds them from the current geofence and device
 * parameter contexts. Both constructors assign the new id and take the source geozone's segments
 * and shape.
 */
using Configurator.LayoutModels;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.Geofence;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.Shared.Web.Configuration;
using System.Linq;



namespace Configurator.LayoutServices
{
    public class CreatedManualGeozone : ManualGeozone
    {
        public CreatedManualGeozone(int id, ManualGeozone geozone, DtResponse dtResponse)
        {
            Id = id;
            Segments = geozone.Segments;
            GeoShape = geozone.GeoShape;

            // Each updated key/value pair of the response becomes one raw parameter entry.
            InitialValues = new InitialGeneratedValues
            {
                Visibilities = dtResponse.Visibilities,
                GeofenceParameters = dtResponse.UpdatedGeofenceParameters
                    .Select(kvp => new RawParameter<string>(kvp.Key, kvp.Value))
                    .ToList(),
                Parameters = dtResponse.UpdatedParameters
                    .Select(kvp => new RawDeviceParameter(kvp.Key, kvp.Value))
                    .ToList()
            };
        }

        public CreatedManualGeozone(
            int id,
            ManualGeozone geozone,
            Dictionary<string, ParameterContext> geoParameterContexts,
            Dictionary<int, ParameterContext> parameterContexts)
        {
            Id = id;
            Segments = geozone.Segments;
            GeoShape = geozone.GeoShape;

            InitialValues = new InitialGeneratedValues
            {
                Visibilities = geoParameterContexts.Values
                    .Where(param => param.HasAnyDependencies())
                    .Select(param => Visibility.Create(param.GetParameterId<string>(), param.ParameterProperties.IsDisabled))
                    .Union(geozone.FindAllElements<IDisablableLayout>().Select(ui => new UiVisibility { UiName = ui.DependenceName, IsHidden = ui.IsHidden }))
                    .ToList(),
                GeofenceParameters = geoParameterContexts.Values
                    .Select(param => new RawParameter<string>(param.GetParameterId<string>(), param.ParameterValue))
                    .ToList(),
                Parameters = parameterContexts.Values
                    .Select(param => new RawDeviceParameter(param.GetParameterId<int>(), param.ParameterValue))
                    .ToList()
            };
        }

        /// <summary>
        /// Values produced for the geozone when it was created, grouped by kind.
        /// </summary>
        public InitialGeneratedValues InitialValues { get; set; }
    }
}
