/*
 * A CAN I/O row that adds CAN type, data mask, CAN ID, source and time interval children to the
 * base priority and operand. Pruning nulls each empty child, and CanRemove then holds only when
 * the base and all five children are gone. Lookups by column name check the CAN children first and
 * hand the rest to the base. Parameter IDs are resolved after the base settles IoId.
 */
using System.Collections.Generic;
using MetadataGenerator.Models.Collections;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base.Io;

public class CanItem : IoItemBase
{
    [System.Xml.Serialization.XmlIgnore]
    public override string Prefix { get { return "Can"; } }

    [System.Xml.Serialization.XmlElement]
    public IoOperand CanType { get; set; }

    [System.Xml.Serialization.XmlElement]
    public IoDataMask DataMask { get; set; }

    [System.Xml.Serialization.XmlElement]
    public IoCanId CanId { get; set; }

    [System.Xml.Serialization.XmlElement]
    public IoOperand CanSrc { get; set; }

    [System.Xml.Serialization.XmlElement]
    public IoLevel TimeInterval { get; set; }

    public override void RemoveEmptyComponents(ConfigurationContext context)
    {
        base.RemoveEmptyComponents(context);
        CanType?.RemoveEmptyComponents(() => CanType = null, context);
        DataMask?.RemoveEmptyComponents(() => DataMask = null, context);
        CanId?.RemoveEmptyComponents(() => CanId = null, context);
        CanSrc?.RemoveEmptyComponents(() => CanSrc = null, context);
        TimeInterval?.RemoveEmptyComponents(() => TimeInterval = null, context);
    }

    public override bool CanRemove(ConfigurationContext context)
    {
        return base.CanRemove(context) && CanType == null && DataMask == null && CanId == null && CanSrc == null && TimeInterval == null;
    }

    /// <summary>
    /// A found child inherits this item's visibility. Other names, such as Name and Priority, go to
    /// the base lookup.
    /// </summary>
    public override bool TryGetComponent(string name, out Component? component)
    {
        component = name switch
        {
            nameof(CanType) when CanType != null => CanType,
            nameof(DataMask) when DataMask != null => DataMask,
            nameof(CanId) when CanId != null => CanId,
            nameof(CanSrc) when CanSrc != null => CanSrc,
            nameof(TimeInterval) when TimeInterval != null => TimeInterval,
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
    /// Name takes index 0 and index 1 stays unused here. Priority=2, CanType=3, CanId=4, DataMask=5
    /// and Operand=6.
    /// </summary>
    public static List<ColumnName> GetAllPossibleColumnNames()
    {
        List<ColumnName> names =
        [
            new CanColumnName(NameColumnName, 0),
        ];

        var i = 2;
        names.AddRange(
        [
            new CanColumnName("Priority", i++),
            new CanColumnName("CanType", i++),
            new CanColumnName("CanId", i++),
            new CanColumnName("DataMask", i++),
            new CanColumnName("Operand", i),
        ]);

        return names;
    }

    /// <summary>
    /// The base call must come first because it may derive IoId from AvlId. With IoId 1000,
    /// CanType=1007, DataMask=1008 and CanId=1009. CanSrc and TimeInterval get no ID in this
    /// method.
    /// </summary>
    public override void ResolveParameterIds()
    {
        base.ResolveParameterIds();

        if (CanType != null)
            CanType.ParameterId = FtIoParameterIdsResolver.GetCanTypeParameterId(IoId);
        if (DataMask != null)
            DataMask.ParameterId = FtIoParameterIdsResolver.GetDataMaskParameterId(IoId);
        if (CanId != null)
            CanId.ParameterId = FtIoParameterIdsResolver.GetCanIdParameterId(IoId);
    }
}
