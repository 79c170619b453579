/*
 * Pairs a sequence of parameter values with a single collection configuration override.
 */
using Configurator.LayoutModels.Collection;

namespace Configurator.ParameterEditor.Models.Response;

public record IoItemValues(
  IEnumerable<IoItemValue> Values,
  CollectionConfiguration OperandOverride
);
