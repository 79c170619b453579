/*
 * Deep-copies layout models through Mapperly-generated partial methods and sends polymorphic
 * values to a clone method chosen by runtime type. Hand-written dispatchers test the known
 * subtypes and fall back to a base-type mapping.
 */
using Riok.Mapperly.Abstractions;
using Configurator.LayoutModels;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.GenericTable;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.Banners;
using Configurator.LayoutModels.Geofence;

namespace Configurator.LayoutServices;

[Mapper(UseDeepCloning = true)]
public static partial class LayoutCloner
{
    [MapperRequiredMapping(RequiredMappingStrategy.Source)]
    private static partial InlineComponents Clone(InlineComponents source);

    private static partial BaseManualGeofence CloneInt(BaseManualGeofence source);
    /// <summary>
    /// A ManualGeofence goes to its own Clone overload, and every other geofence goes to the
    /// generated base mapping.
    /// </summary>
    private static BaseManualGeofence CloneManualGeofence(BaseManualGeofence source) => source is ManualGeofence mf ? Clone(mf) : CloneInt(source);
    
    private static partial Component CloneInt(Component source);
    /// <summary>
    /// Mapperly uses this as the default for Component values. The cases are tried in order, so a
    /// source that matches several cases takes the first one.
    /// </summary>
    [UserMapping(Default = true)]
    private static Component CloneComponent(Component source) => source switch
    {
        MirrorComponent mc => Clone(mc),
        TypedFileTransfer tft => Clone(tft),
        FileTransfer ft => Clone(ft),
        InlineComponents ic => Clone(ic),
        _ => CloneInt(source),
    };

    /// <summary>
    /// Source strategy makes Mapperly report any source member that is left unmapped.
    /// </summary>
    [MapperRequiredMapping(RequiredMappingStrategy.Source)]
    [MapDerivedType<ExpressionNode, ExpressionNode>]
    [MapDerivedType<MaskedExpressionNode, MaskedExpressionNode>]
    [MapDerivedType<AndNode, AndNode>]
    [MapDerivedType<OrNode, OrNode>]
    [MapDerivedType<NotNode, NotNode>]
    private static partial LogicNode CloneLogicNode(LogicNode source);

    [MapperRequiredMapping(RequiredMappingStrategy.Source)]
    [MapProperty(nameof(RowBase.AvlId), nameof(RowBase.AvlId))]
    private static partial IoRow CloneIoRow(IoRow source);
    /// <summary>
    /// Returns the same instance, so a cloned layout shares its ILayoutElement values with the
    /// source.
    /// </summary>
    private static ILayoutElement CloneILayoutElement(ILayoutElement source) => source;

    private static Banner CloneBanner(Banner src) => src switch
    {
        ErrorBanner eb => Clone(eb),
        SuccessBanner sb => Clone(sb),
        InfoBanner ib => Clone(ib),
        _ => Clone(src),
    };

    /// <summary>
    /// Rows that are IoRow are routed to CloneIoRow so that their explicit AvlId mapping applies.
    /// </summary>
    private static RowBase CloneRowBase(RowBase src) => src is IoRow ioRow ? CloneIoRow(ioRow) : Clone(src);
}
