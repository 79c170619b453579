/*
 * Rebuilds a ColumnName from a TableLabel, using its label as both the name and the localization
 * key; any other component gives null.
 */
using MetadataGenerator.Models.Base.Table;

namespace MetadataGenerator.Models.Base.Io;

public static class ColumnNameExtensions
{
    public static ColumnName? ToColumnName(this Component component, int index) => component switch
    {
        TableLabel tableLabel => new ColumnName(tableLabel.Label, index, false, tableLabel.HiddenByDefault, tableLabel.Label),
        _ => null
    };
}
