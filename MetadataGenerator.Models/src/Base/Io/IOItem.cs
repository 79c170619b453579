/*
 * A standard I/O row that adds event-only, low and high level, averaging constant and custom
 * option children to the base priority and operand. Pruning nulls empty children, and the item is
 * removable once the base and all of these are empty. TryGetComponent resolves a component from
 * the names GetAllPossibleColumnNames produces, so the two lists must stay in step.
 * ResolveParameterIds sets each child's ID from IoId and then cross-links the low and high limits.
 */
using System.Xml.Serialization;
using MetadataGenerator.Models.Collections;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base.Io;

public class IOItem : IoItemBase
{
    /// <summary>
    /// The column is named differently from the AveragingConstant property, so the lookup matches
    /// this constant rather than the property's name.
    /// </summary>
    const string AverageConstantColumnName = "AvgConst";
    const string CustomOptionPrefix = "CustomOption";

    [System.Xml.Serialization.XmlElement]
    public IoPriority EventOnly { get; set; }

    [System.Xml.Serialization.XmlElement]
    public IoLevel HighLevel { get; set; }

    [System.Xml.Serialization.XmlElement]
    public IoLevel LowLevel { get; set; }

    [System.Xml.Serialization.XmlElement]
    public IoLevel AveragingConstant { get; set; }

    [System.Xml.Serialization.XmlElement("CustomOption")]
    public List<IoCustom> CustomOptions { get; set; }

    public override void RemoveEmptyComponents(ConfigurationContext context)
    {
        base.RemoveEmptyComponents(context);
        EventOnly?.RemoveEmptyComponents(() => EventOnly = null, context);
        HighLevel?.RemoveEmptyComponents(() => HighLevel = null, context);
        LowLevel?.RemoveEmptyComponents(() => LowLevel = null, context);
        AveragingConstant?.RemoveEmptyComponents(() => AveragingConstant = null, context);
        CustomOptions?.RemoveEmptyComponents(context);
    }

    /// <summary>
    /// A null option list and an empty one both count as having no options.
    /// </summary>
    public override bool CanRemove(ConfigurationContext context)
    {
        return base.CanRemove(context) && EventOnly == null && HighLevel == null && LowLevel == null && AveragingConstant == null && (CustomOptions?.Count ?? 0) == 0;
    }

    /// <summary>
    /// Any name with the custom option prefix goes to GetCustomOption. A null result falls through
    /// to the base lookup, which returns false for that name.
    /// </summary>
    public override bool TryGetComponent(string name, out Component? component)
    {
        component = name switch
        {
            nameof(EventOnly) when EventOnly != null => EventOnly,
            nameof(HighLevel) when HighLevel != null => HighLevel,
            nameof(LowLevel) when LowLevel != null => LowLevel,
            AverageConstantColumnName when AveragingConstant != null => AveragingConstant,
            _ when name.StartsWith(CustomOptionPrefix) => GetCustomOption(name),
            _ => null
        };

        if (component != null)
        {
            component.CopyVisibilityFrom(this);
            return true;
        }

        return base.TryGetComponent(name, out component);
    }

    /// <summary>
    /// Name=0, and CurrentValue=1 only when requested, otherwise index 1 stays empty. Then
    /// Priority=2, Operand=3, LowLevel=4, HighLevel=5, EventOnly=6, AvgConst=7 and CustomOption1 to
    /// 10 at 8 to 17. The last twelve are hidden by default.
    /// </summary>
    public static List<ColumnName> GetAllPossibleColumnNames(bool includeCurrentValue)
    {
        List<ColumnName> names =
        [
            new ColumnName(NameColumnName, 0),
        ];

        // Include current value for desktop
        if (includeCurrentValue)
            names.Add(new ColumnName(CurrentValueColumnName, 1));

        var i = 2;
        names.AddRange(
        [
            new ColumnName("Priority", i++),
            new ColumnName("Operand", i++),
            new ColumnName("LowLevel", i++),
            new ColumnName("HighLevel", i++),
            new ColumnName("EventOnly", i++, false, true),
            new ColumnName(AverageConstantColumnName, i++, false, true)
        ]);

        // Include custom options
        for (var opt = 1; opt <= 10; opt++)
            names.Add(new ColumnName($"{CustomOptionPrefix}{opt}", i++, false, true));

        return names;
    }

    /// <summary>
    /// Calling the base first settles IoId. With IoId 1000, LowLevel=1001, HighLevel=1002,
    /// EventOnly=1004 and AvgConst=1005, and a custom option with offset 6 gets 1006.
    /// </summary>
    public override void ResolveParameterIds()
    {
        base.ResolveParameterIds();

        if (EventOnly != null)
            EventOnly.ParameterId = FtIoParameterIdsResolver.GetEventOnlyParameterId(IoId);
        if (HighLevel != null)
            HighLevel.ParameterId = FtIoParameterIdsResolver.GetHighLevelParameterId(IoId);
        if (LowLevel != null)
            LowLevel.ParameterId = FtIoParameterIdsResolver.GetLowLevelParameterId(IoId);
        if (AveragingConstant != null)
            AveragingConstant.ParameterId = FtIoParameterIdsResolver.GetAveragingConstantParameterId(IoId);

        if (CustomOptions != null)
            foreach (var customOption in CustomOptions)
                customOption.ParameterId = IoId + customOption.Offset;

        // This must follow the ID assignments above, so the high level's minimum points at 1001
        // and the low level's maximum at 1002.
        if (HighLevel != null && LowLevel != null)
        {
            HighLevel.MinId = LowLevel.ParameterId;
            LowLevel.MaxId = HighLevel.ParameterId;
        }
    }

    /// <summary>
    /// Suffixes are one-based, so "CustomOption3" returns the third option. A suffix beyond the
    /// list returns null, and int.Parse throws if the suffix is not a number.
    /// </summary>
    private IoCustom? GetCustomOption(string name)
    {
        if (CustomOptions == null)
            return null;

        var suffix = int.Parse(name[CustomOptionPrefix.Length..]);
        if (suffix > CustomOptions.Count)
            return null;

        return CustomOptions[suffix - 1];
    }
}
