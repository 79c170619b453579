using Configurator.LayoutModels.Collection;
using Ensure.That;

namespace Configurator.ParameterEditor.Models.Response;

/// <summary>
/// Item values sent together with a collection configuration override.
/// </summary>
public record IoItemValues(
  IEnumerable<IoItemValue> Values,
  CollectionConfiguration OperandOverride
);
