/*
 * Immutable records describe one firmware bundle entry; records compare by value, so entries with
 * equal fields are equal.
 */
namespace Configurator.Communication.Helpers;

/// <summary>
/// SubType may be null, and the Ident array is compared by reference, not by contents.
/// </summary>
public record FirmwareBundleItem(
    FirmwareBundleItemType Type,
    FirmwareBundleItemSubType? SubType,
    FirmwareBundleItemId Id,
    string Version,
    FirmwareBundleItemIdentity[] Ident,
    string Filename
);

public record FirmwareBundleItemId(
    string AppId,
    int Spec
);

public record FirmwareBundleItemIdentity (string Id);
