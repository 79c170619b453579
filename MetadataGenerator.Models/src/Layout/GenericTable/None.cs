/*
 * Supplies one shared placeholder component of type None with parameter id 0. Table cells with no
 * value use it, and RowContainer drops rows made only of such cells.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Enum;
using MetadataGenerator.Models.Layout.ModelBases;

namespace MetadataGenerator.Models.Layout.GenericTable;

[SuppressMessage(
    "Csharpsquid",
    "S1104:Fields should not have public accessibility",
    Justification = "Public properties are common in the model classes.")]
public class None : Parameter
{
    public static readonly Component Component = new()
    {
        ComponentType = ComponentType.None,
        ParameterId = 0
    };
}
