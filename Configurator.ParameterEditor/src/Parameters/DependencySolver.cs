/*
 * Recomputes the disabled state and validation settings of dependable parameters after one
 * parameter's value changes. Solve checks each dependable, and when it depends on the changed
 * parameter's id or has a depends-on list, it runs three visibility steps in a fixed order:
 * logic-based visibility, tracking of non-empty list entries, then value-set rules. Each later
 * step overwrites IsDisabled whenever it applies. Validation is resolved separately from a table
 * keyed on the changed id and value. Each call mutates the passed parameter and returns that same
 * instance.
 */
using Configurator.LayoutModels;
using Configurator.LayoutModels.List;
using Configurator.ParameterEditor.Models.Parameters;



namespace Configurator.ParameterEditor.Parameters;

public static class DependencySolver<T>
{
    /// <summary>
    /// main method for check dependable parameters for changed bit parameter
    /// </summary>
    public static IEnumerable<IDependable> Solve(IEnumerable<IDependable> dependableParameters, ParameterContext changedParameter)
    {
        // The result is lazy because of yield: nothing is mutated until the sequence is
        // enumerated, and enumerating it again re-runs the solving.
        foreach (IDependable dependable in dependableParameters)
        {
            yield return Solve(dependable, changedParameter);
        }
    }

    public static IDependable Solve(IDependable dependableParameter, ParameterContext changedParameter)
    {
        var parameterId = changedParameter.ParameterProperties.GetParameterId<T>();

        // A parameter with a DependsOnList passes even without an id match, because list tracking
        // matches on DependenceName rather than on id.
        if (dependableParameter.IsDependent<T>(parameterId) || dependableParameter.DependsOnList != null)
        {
            //visibility
            SolveVisibilities(dependableParameter, changedParameter);
            //dpp's with some dependable values in #ddv list
            SolveVisibilityDependOnList(dependableParameter, changedParameter);
            // This step runs last, so when its value sets are present its IsDisabled result
            // replaces whatever the earlier steps set.
            SolveVisibilityDependOnIdDelta(dependableParameter, changedParameter);
        }

        //validation: render type, validate attribute and validation message
        if (dependableParameter is IValidatable validatableParameter
                && validatableParameter.IsValidationDependent())
        {
            SolveValidationDependOn(dependableParameter, changedParameter);
        }

        return dependableParameter;
    }

    private static void SolveValidationDependOn(IDependable dependableParameter, ParameterContext changedParameter)
    {
        if (dependableParameter is not IValidatable validatable || //should not happen
            validatable.ValidationTable == null ||
            validatable.ValidationTable.Count == 0 )
        {
            return;
        }

        // The key has the form "id:value". For example, parameter 12 with value 3 gives "12:3".
        var validation = $"{changedParameter.ParameterProperties.GetParameterId<T>()}:{changedParameter.ParameterProperties.ParameterValue}";
        //if no validation presented for current dependable value, use default one
        if(!validatable.ValidationTable.TryGetValue(validation, out var currentValidation))
        {
            // The entry under key "0:" is the default for any id and value pair that has no entry
            // of its own.
            currentValidation = validatable.ValidationTable["0:"];
        }

        validatable.RenderType = currentValidation.RenderType;
        validatable.Validate = currentValidation.Validate;
        validatable.ValidationMessage = currentValidation.TranslatedValidationMessage;
    }

    internal static void SolveVisibilities(IDependable dependableParameter, ParameterContext changedParameter)
    {
        if (dependableParameter.VisibilityDependOn == null
            && dependableParameter.VisibilityDependOnId == null
            && dependableParameter.VisibilityDependOnMask == null)
        {
            return;
        }
        // LogicSolver returns true when the parameter should be visible, so the disabled flag is
        // its negation.
        dependableParameter.IsDisabled = !LogicSolver.Solve(dependableParameter, changedParameter);
    }

    private static void SolveVisibilityDependOnList(IDependable dependableParameter, ParameterContext changedParameter)
    {
        if (dependableParameter.DependsOnList == null)
        {
            return;
        }
        // The tracking list is created on first use and kept on the parameter, so it accumulates
        // across successive changes.
        dependableParameter.NotEmptyDependentItems ??= [];

        // An empty string and "0" both count as empty. Any other value adds the changed
        // parameter's DependenceName once, with duplicates skipped, and an empty value removes it.
        if (changedParameter.ParameterProperties.ParameterValue != string.Empty &&
            changedParameter.ParameterProperties.ParameterValue != "0")
        {
            if (!dependableParameter.NotEmptyDependentItems.Any(x =>
                    x.Value == changedParameter.ParameterProperties.DependenceName))
            {
                dependableParameter.NotEmptyDependentItems.Add(
                    new ListValue(changedParameter.ParameterProperties.DependenceName, 0, 0));
            }
        }
        else
        {
            var parameterDependItem =
                dependableParameter.NotEmptyDependentItems.FirstOrDefault(x =>
                    x.Value == changedParameter.ParameterProperties.DependenceName);

            if (parameterDependItem != null)
            {
                dependableParameter.NotEmptyDependentItems.Remove(parameterDependItem);
            }
        }

        // The parameter stays enabled while at least one listed dependency is non-empty. For
        // example, if two values are set and one is then cleared to "0", one entry remains, so it
        // is still enabled.
        dependableParameter.IsDisabled = dependableParameter.NotEmptyDependentItems.Count == 0;
    }

    private static void SolveVisibilityDependOnIdDelta(IDependable dependableParameter, ParameterContext changedParameter)
    {
        if (dependableParameter.VisibilityDependOnIdDelta == null)
        {
            return;
        }
        // Tests whether the changed value is one of the dependable's listed values.
        var isContainsAnyValue = dependableParameter.GetVisibilityDependentValues()
            .Contains(changedParameter.ParameterProperties.ParameterValue);

        if (dependableParameter.VisibilityDependOnValues != null)
        {
            dependableParameter.IsDisabled = !isContainsAnyValue;
        }
        // When both visibility and invisibility value sets exist, this later assignment wins.
        // DisableOnValues below yields the same result as invisibility.
        if (dependableParameter.InvisibilityDependOnValues != null)
        {
            dependableParameter.IsDisabled = isContainsAnyValue;
        }
        if (dependableParameter.DisableOnValues != null)
        {
            dependableParameter.IsDisabled = isContainsAnyValue;
        }
    }
}
