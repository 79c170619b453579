using Configurator.LayoutModels;
using Configurator.Shared.Web.Configuration;

namespace Configurator.ParameterEditor.Models.Response;

/// <summary>
/// Contains generated state used to initialize a parameter editing session.
/// </summary>
public class InitialGeneratedValues
{
    /// <summary>
    /// Gets or sets visibility updates generated from the initial state.
    /// </summary>
    public List<Visibility> Visibilities { get; set; } = new();

    /// <summary>
    /// Gets or sets bindable list initial values.
    /// </summary>
    public List<InitialBindableListValues> BindableLists { get; set; } = new();

    /// <summary>
    /// Gets or sets device parameters updated by startup DTs.
    /// </summary>
    public List<RawDeviceParameter> Parameters { get; set; } = new();

    /// <summary>
    /// Gets or sets geofence parameters updated by startup DTs.
    /// </summary>
    public List<RawParameter<string>> GeofenceParameters { get; set; } = new();

    /// <summary>
    /// Merges another startup DT response into this generated value bag.
    /// </summary>
    /// <param name="other">The response to merge.</param>
    public void MergeWith(DtResponse? other)
    {
        // A null response contributes nothing. Only visibilities and parameter values go into the
        // initial state; warnings, alerts and validations are ignored here.
        if (other is null)
        {
            return;
        }

        AddVisibilities(other.Visibilities);
        AddParameters(other.UpdatedParameters);
        AddParameters(other.UpdatedGeofenceParameters);
    }

    /// <summary>
    /// Adds visibilities from a response, merging matching visibilities.
    /// </summary>
    /// <param name="visibilities">The visibilities to add.</param>
    private void AddVisibilities(List<Visibility> visibilities)
    {
        foreach (Visibility visibility in visibilities)
        {
            AddVisibility(visibility);
        }
    }

    /// <summary>
    /// Adds or replaces device parameter values in generated initial values.
    /// </summary>
    /// <param name="parameters">The parameters to add.</param>
    private void AddParameters(Dictionary<int, string> parameters)
    {
        foreach (KeyValuePair<int, string> parameter in parameters)
        {
            // This is a linear search per key, so merging n values into m stored parameters costs
            // O(n·m). It keeps one entry per ID, and the latest value wins.
            RawDeviceParameter? existingParameter =
                Parameters.FirstOrDefault(p => p.Id == parameter.Key);

            if (existingParameter is null)
            {
                Parameters.Add(new RawDeviceParameter(parameter.Key, parameter.Value));
            }
            else
            {
                // The value is changed in place on the existing object, so other holders of that
                // RawDeviceParameter see the new value.
                existingParameter.Value = parameter.Value;
            }
        }
    }

    /// <summary>
    /// Adds or replaces geofence parameter values in generated initial values.
    /// </summary>
    /// <param name="parameters">The parameters to add.</param>
    private void AddParameters(Dictionary<string, string> parameters)
    {
        foreach (KeyValuePair<string, string> parameter in parameters)
        {
            RawParameter<string>? existingParameter =
                GeofenceParameters.FirstOrDefault(p => p.Id == parameter.Key);

            if (existingParameter is null)
            {
                GeofenceParameters.Add(new RawParameter<string>(parameter.Key, parameter.Value));
            }
            else
            {
                existingParameter.Value = parameter.Value;
            }
        }
    }

    /// <summary>
    /// Adds or merges one visibility into the generated visibility list.
    /// </summary>
    /// <param name="visibility">The visibility to add.</param>
    private void AddVisibility(Visibility visibility)
    {
        // Visibilities are matched by GetName across all kinds, not by type and ID, so two
        // visibilities of different kinds that return the same name are merged together.
        Visibility? existingVisibility =
            Visibilities.FirstOrDefault(vis => vis.GetName() == visibility.GetName());

        if (existingVisibility is null)
        {
            Visibilities.Add(visibility);
        }
        else
        {
            // The first stored instance is kept and changed in place. When visibility is new, the
            // incoming object itself is stored, so later merges change the caller's instance.
            existingVisibility.MergeWith(visibility);
        }
    }
}
