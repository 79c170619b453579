using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base;

// Identities of the same data parameter as declared in different software versions; records, so
// equal identities group and compare by value. Each factory gives null when the component carries
// no identifier.

public record ParameterIdentity(ComponentType ComponentType, int ParameterId) : IParameterIdentity
{
    public static ParameterIdentity? CreateIfParameterIdValid(Component component) =>
        component.ParameterId > 0 ? new ParameterIdentity(component.ComponentType, component.ParameterId) : null;

    public static ParameterIdentity? CreateCollectionIdIfValid(Collection collection) => CreateIfParameterIdValid(collection);
}

public record ListIdentity(ComponentType ComponentType, string ListName) : IParameterIdentity
{
    public static ListIdentity? CreateIfValid(List list) =>
        string.IsNullOrEmpty(list.ListAttribute) ? null : new ListIdentity(list.ComponentType, list.ListAttribute);
}

public record IOItemIdentity(ComponentType ComponentType, int AvlId, int IoId) : IParameterIdentity
{
    public static IOItemIdentity? CreateIfValid(IoItemBase item) =>
        item.AvlId == 0 && item.IoId == 0 ? null : new IOItemIdentity(item.ComponentType, item.AvlId, item.IoId);
}
