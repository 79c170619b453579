namespace Configurator.LayoutModels.Enums;

/// <summary>
/// Component type
/// </summary>
public enum ComponentType
{
    /// <summary>
    /// Single pick list
    /// </summary>
    SinglePickList = 0,

    /// <summary>
    /// IO collection contains both multicollection and indicators from different IO collections.
    /// Probably will not be used with AVL collections since it's unclear which bit flag values correlate to which indicator.
    /// </summary>
    MultiCollection = 1,

    /// <summary>
    /// A single indicator referencing a single signal output.
    /// </summary>
    Indicator = 2,

    /// <summary>
    /// A graph for analog data
    /// </summary>
    LineGraph = 3,

    /// <summary>
    /// A collection containing several different IO collection elements.
    /// IoCollection contains both "SinglePickList[]", "Indicators[]" and "MultiCollectionsParam[]".
    /// </summary>
    IoCollection = 4,

    /// <summary>
    /// A single progress bar
    /// </summary>
    ProgressBar = 5,

    /// <summary>
    /// A collection of progress bars
    /// </summary>
    ProgressBarCollection = 6,

    /// <summary>
    /// iButton Identifier
    /// </summary>
    IButtonIdentifier = 7,

    /// <summary>
    /// A single number picker
    /// </summary>
    NumberPicker = 8,

    /// <summary>
    /// A custom table
    /// </summary>
    CustomTable = 9,

    /// <summary>
    /// A bit operation table
    /// </summary>
    BitOperationTable = 12,

    /// <summary>
    /// Generic table, containing a mixture of rows
    /// </summary>
    GenericTable = 13,

    /// <summary>
    /// User macro table
    /// </summary>
    UserMacroTable = 14,

    /// <summary>
    /// Impulse counter
    /// </summary>
    ImpulseCounter = 16,

    /// <summary>
    /// Megahub, Updated impulse counter
    /// </summary>
    BigImpulseCounter = 17
}

/// <summary>
/// Helpers over ComponentType values.
/// </summary>
public static class ComponentTypeExtensions
{
    /// <summary>
    /// Checks if this instance is one of the collection types, i.e. SinglePickList or MultiCollection.
    /// </summary>
    /// <param name="componentType"></param>
    /// <returns></returns>
    public static bool IsCollection(this ComponentType componentType)
        => componentType is ComponentType.SinglePickList or ComponentType.MultiCollection;
}
