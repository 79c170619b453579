namespace MetadataGenerator.Models.Layout.Geofence;

/// <summary>
/// The frame of the manual geofence; opened as a modal, its geofence parameters are kept in the
/// layout.
/// </summary>
public class ManualGeofenceFrame : Frame
{
    public override FrameType Type => FrameType.ManualGeofence;
}
