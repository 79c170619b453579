using System.Text.Json.Serialization;

namespace Configurator.ParameterEditor.Models.Response;

/// <summary>
/// Serialized with a type discriminator so a list of mixed visibilities deserializes back to the
/// right subclass; new subclasses must be registered here.
/// </summary>
[JsonDerivedType(typeof(ParameterVisibility), typeDiscriminator: "parameterVisibility")]
[JsonDerivedType(typeof(GeofenceParameterVisibility), typeDiscriminator: "geofenceParameterVisibility")]
[JsonDerivedType(typeof(UiVisibility), typeDiscriminator: "uiVisibility")]
public abstract class Visibility
{
  public abstract string GetName();
  /// <summary>
  /// Each subclass maps its own flag (disabled or hidden) to this.
  /// </summary>
  public abstract bool IsVisible();

  /// <summary>
  /// If visibility is both <see cref="Collection"/> and <see cref="IsDisabled"/>, it should be merged by keeping desired <see cref="IsDisabled"/> and <see cref="Collection"/> keys but override collection's item values.
  /// </summary>
  /// <param name="visibility">The visibility to merge this one with</param>
  /// <exception cref="NotSupportedException">Is thrown if the types of visibility do not match.</exception>
  public abstract void MergeWith(Visibility visibility);

  /// <summary>
  /// An int id gives a device parameter visibility, a string id a geofence parameter visibility.
  /// </summary>
  public static Visibility Create<T>(T id, bool isDisabled) => id switch
  {
    int parameterId => new ParameterVisibility { ParameterId = parameterId, IsDisabled = isDisabled },
    string geofenceId => new GeofenceParameterVisibility { GeofenceId = geofenceId, IsDisabled = isDisabled },
    _ => throw new InvalidCastException($"Cannot cast parameter ID to type {typeof(T).FullName}")
  };
}
