/*
 * Declares one-way conversions from the metadata generator's layout models to the configurator's
 * layout models, as private partial overloads that are each picked by source type. Their bodies
 * must come from another partial declaration, because C# requires one for private partial methods
 * that return a value.
 */
using System.Diagnostics.CodeAnalysis;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Bluetooth;
using Configurator.LayoutModels.Certificates;
using Configurator.LayoutModels.EcoCalculatorModels;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.Search;
using Configurator.LayoutModels.CustomScenario;
using MetadataGenerator.Models.Base.Certificates;
using MetadataGenerator.Models.Layout;
using MetadataGenerator.Models.Layout.Geofence;
using Riok.Mapperly.Abstractions;
using Schedule = Configurator.LayoutModels.ScheduleModels.Schedule;
using Slider = Configurator.LayoutModels.Slider;

namespace Configurator.Configuration.Mappers
{
	[SuppressMessage("csharpsquid", "S4136")]
	public partial class LayoutMapper : ILayoutMapper
	{
		/// <summary>
		/// Converts a whole LayoutMetadata into a Layout. The overloads differ only in parameter
		/// type, so the compiler chooses each one from the static type of the source passed in.
		/// </summary>
		private partial Configurator.LayoutModels.Layout Map(LayoutMetadata source);
		/// <summary>
		/// Both imported namespace pairs define CertificateGroup and the geofence types, so source
		/// and target are fully qualified here, because a bare name would be ambiguous.
		/// </summary>
		private partial Configurator.LayoutModels.Certificates.CertificateGroup Map(MetadataGenerator.Models.Base.Certificates.CertificateGroup source);
		private partial Configurator.LayoutModels.Geofence.ManualGeozone Map(MetadataGenerator.Models.Layout.Geofence.ManualGeozone source);
		private partial Configurator.LayoutModels.Geofence.GeoShape Map(MetadataGenerator.Models.Layout.Geofence.GeoShape source);
		private partial Configurator.LayoutModels.Geofence.BaseManualGeofence Map(MetadataGenerator.Models.Layout.Geofence.BaseManualGeofence source);
		private partial Configurator.LayoutModels.Geofence.ManualGeofence Map(MetadataGenerator.Models.Layout.Geofence.ManualGeofence source);
		private partial Configurator.LayoutModels.Button Map(CommandButton source);
	}
}
