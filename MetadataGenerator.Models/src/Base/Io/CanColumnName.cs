/*
 * Column name for CAN tables, always passing the CAN flag so default localization keys use the CAN
 * prefix.
 */
namespace MetadataGenerator.Models.Base.Io;

public class CanColumnName : ColumnName
{
    public CanColumnName(string name, int index, bool hiddenByDefault = false, string? localizationKey = null) : base(name, index, true, hiddenByDefault, localizationKey)
    {
    }
}
