/*
 * Indexes a component tree once, at construction, into lookup tables keyed by parameter id, AVL
 * id, guid, list name, geofence id and button request id, so that a parameter used in several
 * places resolves to one instance. The constructor walks the tree recursively through ParseItems
 * and AddUiItem, then merges every collected Geofencing into one, then keeps the list
 * configurations that composite lists are built from later. The public getters only read these
 * tables. TryGetParameter chooses between the id, geofence and guid keys, and GetListComponent
 * either clones an indexed list or assembles a composite one from parameter ids. The tables are
 * filled with TryAdd, so the first component seen for a key is the one returned.
 */
using System.Diagnostics.CodeAnalysis;
using Configurator.Base;
using Configurator.Shared.Web;
using MetadataGenerator.Models;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Certificates;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Base.Geofence;
using MetadataGenerator.Models.Base.Table;
using MetadataGenerator.Models.Enum;
using MetadataGenerator.Models.Lists;
using Microsoft.Extensions.Logging;

namespace MetadataGenerator.Helpers;

/// <summary>
/// This class is used to group elements in a configuration. It's main purpose is offer methods to retrieve only one instance of a component. Some configurator SW
/// supports a single parameter to be used in several places such as the I/O parameters 'Box 1' and 'Hex UI'. To avoid duplicating the parameters, such parameters may be
/// referenced using the 'AvlId' in the parameter. This class offer methods to store those to make a single location were the reference is resolved.
/// </summary>
public class UiItemsParser : IUiItemsParser
{
    private static readonly ILogger Log = Configurator.Base.LoggingFacade.GetCurrentClassLogger();
    private readonly IEnumerable<MetadataGenerator.Models.Lists.ListConfiguration> _listConfigurations;

    private readonly List<BtItem> _btItems = [];
    private readonly List<BtDevice> _btDevices = [];
    private readonly List<CertificateGroup> _certificateGroups = [];
    /// <summary>
    /// Keyed by AvlId; when two I/O items share an AvlId, the one met first in the tree is kept and
    /// the other is dropped.
    /// </summary>
    private readonly Dictionary<int, IOItem> _ioItems = [];
    private readonly Dictionary<int, CanItem> _canItems = [];
    private readonly Dictionary<int, Component> _parameterComponents = []; // Index Components with Parameter Id
    private readonly Dictionary<string, Component> _geofenceComponents = []; // Index Components with geofence Id
    private readonly Dictionary<string, Component> _guidComponents = [];  // Index Components with Guid
    private readonly Dictionary<string, Component> _listComponents = []; // Index Components with list Id
    private readonly Dictionary<string, CustomButton> _buttonComponents = []; // Index custom button by RequestId
    private readonly List<Geofencing> _geofencings = []; // Reference to geofencings within the configuration
    /// <summary>
    /// Holds the first Geofencing found, now carrying the components of all the others, or null
    /// when the tree has none.
    /// </summary>
    private readonly Geofencing _geofencingParameter;

    public UiItemsParser(List<Component> components, IEnumerable<MetadataGenerator.Models.Lists.ListConfiguration> listConfigurations)
    {
        // ParseItems has to run before MergeGeofencing, because the merge reads the _geofencings
        // list that the parse fills.
        ParseItems(components);
        _geofencingParameter = MergeGeofencing();
        _listConfigurations = listConfigurations;
    }

    public List<CertificateGroup> GetCertificateGroups()
    {
        return _certificateGroups;
    }

    public IOItem? GetIoItemByAvlId(int avlId)
    {
        return _ioItems.GetValueOrDefault(avlId);
    }

    public IOItem? GetIoItemById(int ioId)
    {
        // An IoId of 0 counts as "no id" and gives null. Otherwise this is a linear scan that
        // returns the last match in the dictionary's enumeration.
        return ioId == 0 ? null : _ioItems.Values.LastOrDefault(u => u.IoId == ioId);
    }

    public CanItem? GetCanItemByAvlId(int avlId)
    {
        return _canItems.GetValueOrDefault(avlId);
    }

    public CanItem? GetCanItemById(int ioId)
    {
        return ioId == 0 ? null : _canItems.Values.LastOrDefault(u => u.IoId == ioId);
    }

    public Geofencing? GetGeofencing()
    {
        return _geofencingParameter;
    }

    public bool TryGetParameter(ParameterRequest parameterId, [NotNullWhen(true)] out Component? parameter)
    {
        parameter = null;
        // The checks run in sequence and each one overwrites the previous result. A request
        // carrying both Id 5 and a Guid returns the guid lookup, and that is null when the guid is
        // unknown, even if id 5 exists.
        if (parameterId.Id is > 0)
        {
            parameter = GetParameterById(parameterId.Id);
        }

        if (parameterId.GeofenceId is not null)
        {
            parameter = GetGeofenceParameterById(parameterId.GeofenceId, parameterId.GeozoneId, parameterId.MarkToKeep);
        }

        if (parameterId.Guid is not null)
        {
            parameter = GetParameterByGuid(parameterId.Guid);
        }

        return parameter is not null;
    }

    public Component? GetParameterById(int? id)
    {
        if (id is null or 0)
        {
            return null;
        }

        var parameter = _parameterComponents.GetValueOrDefault(id.Value);
        // A List indexed by parameter id is treated as a configuration error and throws. Lists
        // must be reached by name through GetListComponent.
        if (parameter is List list && list.ParameterId > 0)
        {
            var errorSuggestion = $"There is an error in configuration. List `{list.ListConfig?.Name}` cannot be referenced by parameter id (parameterId = {list.ParameterId}).";
            Log.LogError("{Error}", errorSuggestion);
            throw new FormatException(errorSuggestion);
        }

        return parameter;
    }

    public Component? GetParameterByGuid(string? guid)
    {
        return guid == null ? null : _guidComponents.GetValueOrDefault(guid);
    }

    public Component? GetListComponent(string listId, bool isComponentComposite = false)
    {
        if (string.IsNullOrWhiteSpace(listId))
        {
            return null;
        }

        var component = _listComponents.GetValueOrDefault(listId);
        if (component != null)
        {
            // The caller gets a JSON deep clone, so changing it leaves the indexed instance
            // untouched.
            return component.DeepCloneViaJson();
        }

        // Only composite requests go on to build a list from the list configurations; plain
        // requests stop here with null.
        if (!isComponentComposite)
        {
            Log.LogTrace(() => $"Software configuration does not contain a list '{listId}'");
            return null;
        }

        return CreateCompositeList(listId);
    }

    public CustomButton? GetCustomButtonByRequestId(string? requestId)
    {
        return requestId == null ? null : _buttonComponents.GetValueOrDefault(requestId);
    }

    public List<BtItem> GetBtItems()
    {
        return _btItems;
    }

    public List<BtDevice> GetBtDevices()
    {
        return _btDevices;
    }

    private Component? GetGeofenceParameterById(string geofenceId, int? geozoneId, bool markToKeep)
    {
        // A null geozoneId makes the comparison false, so only the flat geofence index is used. A
        // geozone of 0 or more is looked up first in the merged geofencing's geozone, with the
        // flat index as the fallback.
        var parameter = geozoneId >= 0 ? _geofencingParameter?.Geozone?.GetGeoItem(geofenceId, geozoneId.Value, true) ?? _geofenceComponents.GetValueOrDefault(geofenceId) : _geofenceComponents.GetValueOrDefault(geofenceId);

        if (markToKeep && parameter is not null)
        {
            // This sets the flag on the shared indexed instance, so every later lookup of the same
            // component sees KeepInLayout set.
            parameter.KeepInLayout = markToKeep;
        }

        return parameter;
    }

    private Component? CreateCompositeList(string listId)
    {
        var configuration = _listConfigurations.FirstOrDefault(x => x.Name == listId);
        if (configuration is null)
        {
            Log.LogDebug("List configuration does not contain a list '{ListId}'", listId);
            return null;
        }

        // Works on a clone so that replacing Components does not change the configuration held in
        // _listConfigurations.
        configuration = configuration.DeepCloneViaJson();

        configuration.Components = new List<Component>();
        foreach (var parameterId in configuration.GetListParameterIds())
        {
            // Ids with no matching component are skipped. GetParameterById can still throw here if
            // an id resolves to a List.
            var component = GetParameterById(parameterId);
            if (component is null)
            {
                Log.LogTrace(() => $"Software configuration does not contain a parameter id: {parameterId} required by composite list '{listId}'");
                continue;
            }

            configuration.Components.Add(component);
        }

        if (configuration.Components.Count == 0)
        {
            Log.LogTrace(() => $"Software configuration does not contain any of the parameters required by composite list '{listId}'");
            return null;
        }

        // NumberOfItems counts only the components that were found. For example, four listed ids
        // with one missing give 3.
        configuration.NumberOfItems = configuration.Components.Count;
        configuration.IsComponentComposite = true;
        Log.LogDebug("Creating a new list component '{ListId}' consisting of {NumberOfItems} components", listId, configuration.NumberOfItems);
        return new Component
        {
            ComponentType = ComponentType.List,
            ListConfig = configuration
        };
    }

    private void ParseItems(IEnumerable<Component> components)
    {
        foreach (var component in components)
        {
            switch (component)
            {
                // The switch takes the first case that matches. Containers and table columns are
                // walked recursively, and leaf item types are also collected into their own
                // tables.
                case IComponentContainer componentContainer:
                    ParseItems(componentContainer.GetAllComponents());
                    break;

                case TableControl table:
                    foreach (var column in table.Columns)
                    {
                        ParseItems(column.GetAllComponents());
                    }

                    break;

                case IOItem ioItem:
                    _ioItems.TryAdd(ioItem.AvlId, ioItem);
                    break;

                case CanItem canItem:
                    _canItems.TryAdd(canItem.AvlId, canItem);
                    break;

                case BtItem btItem:
                    _btItems.Add(btItem);
                    break;

                case BtDevice btDevice:
                    _btDevices.Add(btDevice);
                    break;

                case CertificateGroup certificateGroup:
                    _certificateGroups.Add(certificateGroup);
                    break;
            }

            // Runs for every component, containers included, so any node carrying a parameter id,
            // guid, list config, geofence id or request id is indexed whatever switch case it
            // took.
            AddUiItem(component);
        }
    }

    private void AddUiItem(Component component)
    {
        if (component.ParameterId > 0)
        {
            _parameterComponents.TryAdd(component.ParameterId, component);
        }

        if (string.IsNullOrEmpty(component.Guid) == false)
        {
            _guidComponents.TryAdd(component.Guid, component);
        }

        if (component.ListConfig != null)
        {
            _listComponents.TryAdd(component.ListConfig.Name, component);
        }

        if (component.GeofenceId != null)
        {
            _geofenceComponents.TryAdd(component.GeofenceId, component);
        }

        if (component is Geofencing geoFence)
        {
            _geofencings.Add(geoFence);
        }

        if (component is CustomButton customButton)
        {
            _buttonComponents.TryAdd(customButton.RequestId, customButton);
        }
    }
    
    /// <summary>
    /// Merge all geofences into one geofencing and return it.
    /// This feature is only to be used with SW3.
    /// </summary>
    private Geofencing MergeGeofencing()
    {
        // The first geofencing becomes the merge target and is changed in place; it is the same
        // instance that AddUiItem stored.
        var geofencing = _geofencings.FirstOrDefault();
        if (geofencing == null)
        {
            return null;
        }
        // Starts at 1 because index 0 is the target. For geofencings A, B and C, A gains B's and
        // C's components and ends with C's Version.
        for (var i = 1; i < _geofencings.Count; i++)
        {
            geofencing.AddComponents(_geofencings[i].GetAllComponents());
            geofencing.Version = _geofencings[i].Version;
        }

        return geofencing;
    }
}
