using System.Collections.Concurrent;
using Configurator.Base.Device;
using Configurator.ParameterEditor.Models.RegexValidation;

namespace Configurator.Configuration;

/// <summary>
/// The named regex validations of a device family's specification.
/// </summary>
public interface IValidationProvider
{
    IReadOnlyDictionary<string, Validation> GetValidationModels(DeviceFamily deviceFamily, int specId);
}

/// <summary>
/// Holds the validations that the metadata (Validations.xml, or WebLayout.Validations) brings, by
/// family and spec; a family or spec without any gets none.
/// </summary>
public class ValidationProvider : IValidationProvider
{
    private readonly ConcurrentDictionary<(DeviceFamily, int), IReadOnlyDictionary<string, Validation>> _validations = new();

    public IReadOnlyDictionary<string, Validation> GetValidationModels(DeviceFamily deviceFamily, int specId) =>
        _validations.GetValueOrDefault((deviceFamily, specId)) ?? new Dictionary<string, Validation>();

    public void SetValidationModels(DeviceFamily deviceFamily, int specId, IEnumerable<Validation> validations) =>
        _validations[(deviceFamily, specId)] = validations.ToDictionary(validation => validation.Name);
}
