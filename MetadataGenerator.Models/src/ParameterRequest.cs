/*
 * Identifies a requested parameter by id, guid, geofence and geozone with a keep flag; secondary
 * constructors build it from an id, a Parameter or a Segment by chaining to the positional
 * constructor.
 */
using System.Diagnostics;
using MetadataGenerator.Models.Layout;

namespace MetadataGenerator.Models;

[DebuggerStepThrough]
public record ParameterRequest(
    int? Id = null,
    string? Guid = null,
    string? GeofenceId = null,
    int? GeozoneId = default,
    bool MarkToKeep = default
)
{
    [DebuggerStepThrough]
    public ParameterRequest(int id, bool markToKeep = false)
        : this(Id: id, MarkToKeep: markToKeep)
    {
    }

    [DebuggerStepThrough]
    public ParameterRequest(Parameter parameter, int? geozoneId = default, bool markToKeep = false)
        : this(Id: parameter.Id, Guid: parameter.Guid, parameter.GeofenceId, geozoneId, MarkToKeep: markToKeep)
    {
    }

    /// <summary>
    /// Id is ParameterId when positive, otherwise MirrorId: ParameterId 0 with MirrorId 7 gives Id
    /// 7, while ParameterId 5 gives 5 whatever MirrorId holds.
    /// </summary>
    [DebuggerStepThrough]
    public ParameterRequest(Segment segment, int? geozoneId, bool markToKeep)
        : this(
            Id: segment.ParameterId > 0 ? segment.ParameterId : segment.MirrorId,
            segment.Guid,
            segment.GeofenceId,
            geozoneId,
            markToKeep
        )
    {
    }
}
