/*
 * Resolves parameter names to ids row by row within a generic table. The constructor maps each IO
 * row's IO and CAN components under keys built from their IoType and row index. FindAllComponents
 * pairs each dependable or validatable element with a context holding its row index, and
 * TryResolve builds the same key from that index, so a name resolves to the parameter in the same
 * row.
 */
using Configurator.LayoutModels.Extensions;

namespace Configurator.LayoutModels.GenericTable;

public class GenericTableParameterResolver : RelativeParameterResolver
{
    private readonly Dictionary<string, int> _parameterNameToIdMap;
    private const string KeyFormat = "{0}-{1}";

    public GenericTableParameterResolver(GenericTable table)
    {
        _parameterNameToIdMap = new();

        // If the first row is not an IoRow, the map stays empty and every lookup fails; an empty
        // table also returns here.
        if (table.Rows.FirstOrDefault() is not IoRow)
            return;
        
        int rowIndex = 0;
        
        foreach(RowBase row in table.Rows)
        {
            if(row is IoRow ioRow)
            {
                TryAddParameters(ioRow.IoItem, rowIndex);
                TryAddParameters(ioRow.CanItem, rowIndex);
            }

            // The index advances for every row, IO or not, so it matches the index
            // FindAllComponents gives.
            rowIndex++;
        }
    }

    private void TryAddParameters(ILayoutElement? element, int rowIndex)
    {
        if(element is null)
            return;

        foreach(Component component in element.FindAllComponents())
        {
            if(component.IoType is not null)
                _parameterNameToIdMap.TryAdd(string.Format(KeyFormat, component.IoType, rowIndex), component.ParameterId);
        }
    }

    protected override bool TryResolve(string parameterName, out int parameterId, IRelativeParameterContext? parameterContext = null)
    {
        string key;

        // Without a table context the bare name is used as the key, whereas every stored key has
        // the "{type}-{row}" form.
        if(parameterContext is GenericTableContext tableContext)
            key = string.Format(KeyFormat, parameterName, tableContext.RowIndex);
        else
            key = parameterName;

        return _parameterNameToIdMap.TryGetValue(key, out parameterId);
    }

    protected override IEnumerable<LayoutElementWithContext> FindAllComponents(IRelativeParameterContainer container)
    {
        if(container is not GenericTable table)
            yield break;

        int rowIndex = 0;

        foreach(RowBase row in table.Rows)
        {
            foreach(ILayoutElement component in row.FindAllElements<IDependable, IValidatable>())
                yield return new LayoutElementWithContext(component, new GenericTableContext(rowIndex));

            rowIndex++;
        }
    }
}
