/*
 * Builds the table-row view of a manual geozone and derives from it the values the geofence table
 * shows. The ManualGeozone constructor copies the shape, finds the event and priority components,
 * then maps each GeofenceId to its GeofenceParameterId over the row's own children. Attributes and
 * AllParameterIds are recomputed from that map on each read. GetAttributes picks the names listed
 * in ValuesToDisplay, finds their components and turns event and priority values into status
 * names.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.List;
using Configurator.Shared.Web.Extensions;
using Configurator.Shared.Web.Helpers;
using Configurator.StaticResources;

namespace Configurator.LayoutModels.Geofence.Table
{
    public class GeofenceRow : ILayoutElement, IDisablableLayout, IDisablable, IDependable
    {
        public string Name { get; init; } = string.Empty;
        public Dictionary<string, string> AllParameters { get; set; } = [];
        public string[] ValuesToDisplay { get; set; } = [];

        /// <summary>
        /// Empty constructor is required for json deserialization during build
        /// </summary>
        public GeofenceRow() { }

        /// <summary>
        /// Shape, Priority and GenerateEvent must be set before AllParameters, because that last
        /// step searches this row's ChildElements, which are built from those three.
        /// </summary>
        public GeofenceRow(ManualGeozone geozone)
        {
            GeozoneId = geozone.Id;
            // When the Name component or its value is null, the name comes from the resource
            // format and GeozoneId.
            Name = geozone.GeoShape.Name?.ParameterValue ?? string.Format(Resources.GeozoneNameFmt0, GeozoneId);
            // A row counts as disabled unless the Enable switch sits at its on value.
            IsDisabled = geozone.GeoShape.Enable.ParameterValue != geozone.GeoShape.Enable.SwitchOnValue;
            // Event settings may use any of three GeofenceIds, so all three are accepted; the
            // first match in the geozone is used.
            GenerateEvent = geozone.FindFirstComponent(comp => comp.GeofenceId is "GenerateEvent" or "EventType" or "Event type - Geozone");
            Priority = geozone.FindFirstComponent(comp => comp.GeofenceId is "Priority");
            Shape = geozone.GeoShape;
            DependenceName = SlugGenerator.Generate(nameof(GeofenceRow), GeozoneId.ToString());
            // Builds the Enable parameter id, a colon and the Enable values other than its off
            // value; for example, items 0, 1 and 2 with off value 0 give "<id>:1,2".
            VisibilityDependOn = geozone.GeoShape.Enable.GetParameterId<string>() + ":" + string.Join(',', GetValuesExceptOffValue(geozone.GeoShape.Enable));
            ValuesToDisplay = MapGeofenceValuesToDisplay(geozone.GeoShape.ValuesToDisplay);
            // Mirror components are excluded, and DistinctBy keeps only the first component per
            // GeofenceId; a null GeofenceId becomes the empty-string key.
            AllParameters = this
                .FindAllComponents(component => component is not MirrorComponent)
                .DistinctBy(component => component.GeofenceId)
                .ToDictionary(component => component.GeofenceId ?? string.Empty, component => component.GeofenceParameterId);
        }

        /// <summary>
        /// Gets an identifier that can be used to depend on (mainly to get an instance from ILayoutElementManager).
        /// In case paramterId cannot be used, for example in tables or loops, the parameterId is replaced with value constantly equals to 0 (to be consistent)
        /// and a separate DependenceName identifier is introduced.
        /// </summary>
        public int ParameterId => 0;

        public string DependenceName { get; set; }

        [JsonIgnore]
        public IEnumerable<ILayoutElement> ChildElements =>
        ILayoutElement.NoChildren
        .ConcatSafe(Shape)
        .ConcatSafe(Priority)
        .ConcatSafe(GenerateEvent);

        public string VisibilityDependOn { get; set; }
        public string VisibilityDependOnId { get; set; }
        public string VisibilityDependOnValues { get; set; }
        public string VisibilityDependOnMask { get; set; }
        public int GeozoneId { get; init; }
        public string InvisibilityDependOnValues { get; set; }
        public string DisableOnValues { get; set; }
        public string VisibilityDependOnIdDelta { get; set; }
        public GeoShape Shape { get; init; }
        public bool IsDisabled { get; set; }
        public string DependsOnList { get; set; }
        public List<ListValue> NotEmptyDependentItems { get; set; }
        public string[] DependsOnIdsStr { get; set; }
        public int[] DependsOnIds { get; set; }
        public LogicNode ExpressionTree { get; set; }
        /// <summary>
        /// Computed on every read, so it reflects the current component values and ValuesToDisplay.
        /// </summary>
        public List<GeozoneAttribute> Attributes => GetAttributes();
        public DisabledTooltip DisabledTooltip { get; set; }
        public string GoToTooltip { get; set; }

        /// <summary>
        /// Hidden and disabled share one flag for rows, so setting either changes both.
        /// </summary>
        public bool IsHidden
        {
            get => IsDisabled;
            set => IsDisabled = value;
        }

        public Component GenerateEvent { get; set; }
        public Component Priority { get; set; }
        public List<string> AllParameterIds => GetAllParameterIds();

        /// <summary>
        /// Lists the Enable values that count as on. A missing component yields "0"; a component
        /// without a collection yields its off value, or "0" if none. Otherwise it yields every
        /// collection item whose value differs from the off value.
        /// </summary>
        private static IEnumerable<string> GetValuesExceptOffValue(Component component)
        {
            if (component == null)
            {
                return ["0"];
            }

            if (component.CollectionConfig == null)
            {
                return [component.SwitchOffValue ?? "0"];
            }

            return component.CollectionConfig.CollectionItems
                            .Where(v => v.Value != component.SwitchOffValue)
                            .Select(v => v.Value);
        }

        private List<GeozoneAttribute> GetAttributes()
        {
            List<GeozoneAttribute> attributes = [];

            foreach (var valueToDisplay in ValuesToDisplay)
            {
                // Names that are absent from AllParameters, or mapped to null, are skipped.
                if (!AllParameters.TryGetValue(valueToDisplay, out var parameterId) || parameterId == null)
                {
                    continue;
                }

                // A numeric id is matched against ParameterId; anything else is matched against
                // GeofenceParameterId.
                var component = int.TryParse(parameterId, out var id)
                        ? this.FindFirstComponent(comp => comp.ParameterId == id)
                        : this.FindFirstComponent(comp => comp.GeofenceParameterId == parameterId);

                if (component == null)
                {
                    continue;
                }

                var parameterValue = GetDisplayValue(component.ParameterValue, valueToDisplay);
                // The three event aliases are all reported under the single name GenerateEvent.
                var name = valueToDisplay is "EventType" or "GenerateEvent" or "Event type - Geozone" ? "GenerateEvent" : valueToDisplay;

                attributes.Add(new GeozoneAttribute(name, parameterValue));
            }

            return attributes;
        }

        private static string[] MapGeofenceValuesToDisplay(string valuesToDisplay)
        {
            // For example, " Name, Priority,," splits into "Name" and "Priority".
            if (string.IsNullOrEmpty(valuesToDisplay))
            {
                return [];
            }

            return valuesToDisplay.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }

        /// <summary>
        /// Priority and event entries ignore parameterValue and read the row's own Priority and
        /// GenerateEvent components, rendering the enum member name.
        /// </summary>
        private string GetDisplayValue(string parameterValue, string valueToDisplay)
        {
            return valueToDisplay switch
            {
                "Priority" => GetPriorityStatus().ToString(),
                "GenerateEvent" or "EventType" or "Event type - Geozone" => GetGenerateEventStatus().ToString(),
                _ => parameterValue,
            };
        }

        /// <summary>
        /// Accepts both codes and labels, so "2" or "On Entrance" gives OnEntrance; a missing
        /// component or any other value gives NoEvent.
        /// </summary>
        private GenerateEventStatus GetGenerateEventStatus()
        {
            var value = GenerateEvent?.ParameterValue ?? string.Empty;
            return value switch
            {
                "1" or "On Exit" => GenerateEventStatus.OnExit,
                "2" or "On Entrance" => GenerateEventStatus.OnEntrance,
                "3" or "On Both" => GenerateEventStatus.OnBoth,
                _ => GenerateEventStatus.NoEvent
            };
        }

        /// <summary>
        /// "3" maps to Panic only as a code; a missing component or an unknown value gives
        /// Disabled.
        /// </summary>
        private PriorityStatus GetPriorityStatus()
        {
            var value = Priority?.ParameterValue ?? string.Empty;
            return value switch
            {
                "1" or "Low" => PriorityStatus.Low,
                "2" or "High" => PriorityStatus.High,
                "3" => PriorityStatus.Panic,
                _ => PriorityStatus.Disabled,
            };
        }

        /// <summary>
        /// Returns a new list of the map's values on each call.
        /// </summary>
        private List<string> GetAllParameterIds()
        {
            return AllParameters.Values.ToList();
        }
    }
}
