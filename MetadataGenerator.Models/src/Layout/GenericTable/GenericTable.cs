/*
 * Builds a table from XML in which the rows are either I/O rows bound to device items or component
 * rows. Fill first resolves each row's data and then calls Generate. Generate derives the column
 * names, applies label overrides, lets the row container rebuild the rows against those names,
 * drops columns that no row fills, and writes the columns and rows back. The first row picks the
 * path: an IoRow takes its columns from its item, and otherwise the existing column labels are
 * used. A table is removable only once its Rows container has been pruned to null.
 */
using EnsureThat;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Base.Table;
using MetadataGenerator.Models.Layout.ModelBases;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace MetadataGenerator.Models.Layout.GenericTable;

[SuppressMessage("Reliability", "S1104:Fields should not have public accessibility",
    Justification = "Public properties are common in the model classes.")]
public class GenericTable : ILayoutElement
{
    [XmlAttribute(nameof(Type))]
    public string TypeString
    {
        get => Type.ToString();
        // Unlike CustomTable, parsing here is case-sensitive, and unknown text falls back to
        // Simple.
        set => Type = System.Enum.TryParse(value, out TableType parsed) ? parsed : TableType.Simple;
    }

    [XmlIgnore]
    public TableType Type { get; set; }

    [XmlAttribute]
    public bool HasRowIndexColumn { get; set; }

    [XmlElement(nameof(Columns))]
    public ColumnContainer Columns { get; set; } = new();

    [XmlElement(nameof(Rows))]
    public RowContainer? Rows { get; set; }

    public void RemoveEmptyComponents(ConfigurationContext context)
    {
        if (Rows is { } rows)
        {
            // The callbacks let each container clear this table's reference to it. A null Rows is
            // what makes CanRemove return true.
            rows.RemoveEmptyComponents(() => Rows = null, context);
        }

        if (Columns is { } columns)
        {
            columns.RemoveEmptyComponents(() => Columns = null!, context);
        }
    }

    public bool CanRemove(ConfigurationContext context)
    {
        return Rows == null;
    }

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        if (Rows == null)
        {
            return;
        }

        foreach (RowBase row in Rows.Rows)
        {
            switch (row)
            {
                case IoRow ioRow:
                    ioRow.AddIoItems(layoutContext);
                    break;
                case ComponentRow componentRow:
                    componentRow.FillRowParameters(layoutContext);
                    break;
                default:
                    // Any row subtype other than the two handled stops the fill.
                    throw new NotSupportedException($"{nameof(RowBase)} of type {row.GetType()} is not supported.");
            }
        }

        Generate(containerContext, layoutContext);
    }

    private void Generate(ContainerContext containerContext, LayoutContext layoutContext)
    {
        Rows ??= new RowContainer();
        Columns ??= new ColumnContainer();

        // For component tables the index column is inserted before column names are taken, so it
        // becomes column 0. I/O tables take their columns from the item and rebuild their rows, so
        // there it is inserted once the rows are processed.
        bool isIoTable = Rows.Rows.FirstOrDefault() is IoRow;
        if (HasRowIndexColumn && !isIoTable)
        {
            InsertRowIndexColumn();
        }

        // The device-connected flag decides whether I/O items also get a current-value column.
        List<ColumnName> columnNames = GetColumnNames(layoutContext.IsDeviceConnected);

        List<TableLabel> columnOverrides = GetColumnOverrides();
        SetColumnOverrides(columnNames, columnOverrides, containerContext.ContainerName, Type);

        // Rows are rebuilt in column order. ParseRow also counts the filled cells per column, and
        // RemoveEmptyColumns relies on that count.
        List<RowBase> processedRows = Rows.ProcessRows(columnNames, layoutContext);

        List<Component> columns = ParseColumns(processedRows, columnNames);
        Columns.Columns = columns;
        Rows.Rows = processedRows;

        if (HasRowIndexColumn && isIoTable)
        {
            InsertRowIndexColumn();
        }
    }

    /// <summary>
    /// Empty columns are removed before conversion, so the header list and every row keep the same
    /// length.
    /// </summary>
    private static List<Component> ParseColumns(List<RowBase> rows, List<ColumnName> columnNames)
    {
        RemoveEmptyColumns(rows, columnNames);
        return columnNames.Select(column => column.ToComponent()).ToList();
    }

    private static void RemoveEmptyColumns(List<RowBase> rows, List<ColumnName> columnNames)
    {
        // Indices are collected in descending order so that each RemoveAt leaves the later ones
        // valid. With empty columns 1 and 3 out of 5, column 3 goes first. Removing 1 first would
        // shift old column 3 to index 2.
        int[] emptyColumnIndices = columnNames
            .Select((col, index) => (col, index))
            .Where(col => col.col.NonEmptyComponentCount == 0)
            .Select(col => col.index)
            .Reverse()
            .ToArray();

        foreach (int colIndex in emptyColumnIndices)
        {
            foreach (RowBase row in rows)
            {
                // Assumes that each processed row has exactly one component per column, as
                // ParseRow produces.
                row.Components.RemoveAt(colIndex);
            }

            columnNames.RemoveAt(colIndex);
        }
    }

    private void InsertRowIndexColumn()
    {
        // Adds a "#" header and numbers the rows 1, 2, 3… in their current order.
        Columns.Columns.Insert(0, new TableLabel { Label = "#" });
        int rowIndex = 1;
        foreach (RowBase row in Rows!.Rows)
        {
            row.Components.Insert(0, new TableLabel { Label = rowIndex.ToString() });
            rowIndex++;
        }
    }

    private List<ColumnName> GetColumnNames(bool includeCurrentValue)
    {
        if (Rows!.Rows.FirstOrDefault() is IoRow ioRow)
        {
            return ioRow.GetAllPossibleColumnNames(includeCurrentValue);
        }

        // Each existing header label becomes a column name that carries its position.
        return Columns!.Columns.Select((component, index) => component.ToColumnName(index)).ToList();
    }

    private List<TableLabel> GetColumnOverrides()
    {
        if (Rows!.Rows.FirstOrDefault() is IoRow)
        {
            // In I/O tables only labels with Index 2 or more act as overrides; the others are
            // ignored.
            return Columns!.Columns.OfType<TableLabel>().Where(label => label.Index >= 2).ToList();
        }
        return new List<TableLabel>();
    }

    private static void SetColumnOverrides(List<ColumnName> defaultColumns, List<TableLabel> columnOverrides, string containerName, TableType tableType)
    {
        if (tableType == TableType.Default)
        {
            // Default-type tables name their first column after the container.
            defaultColumns[0].LocalizationKey = containerName;
        }

        if (columnOverrides.Count == 0)
        {
            return;
        }

        foreach (ColumnName defaultColumn in defaultColumns)
        {
            // Matches are by Index. A match always copies HiddenByDefault, but replaces the label
            // only when the override's label is not blank.
            TableLabel? modified = columnOverrides.FirstOrDefault(co => co.Index == defaultColumn.Index);

            if (modified != null)
            {
                defaultColumn.HiddenByDefault = modified.HiddenByDefault;
                if (!string.IsNullOrWhiteSpace(modified.Label))
                {
                    defaultColumn.LocalizationKey = modified.Label;
                }
            }
        }
    }
}
