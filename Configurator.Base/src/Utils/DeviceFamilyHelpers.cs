/*
 * Looks up device families through the FamilySettings attribute on each DeviceFamily enum value.
 */
using Configurator.Base.Device;
using Configurator.Base.Extensions;

namespace Configurator.Base.Utils;

public static class DeviceFamilyHelpers
{
    public static IEnumerable<FamilyName> GetActiveFamiliesWithNames()
    {
        // Families without a FamilySettings name, or not marked active, are left out.
        return Enum.GetValues<DeviceFamily>()
                   .Where(family => family.GetAttribute<FamilySettingsAttribute>()?.Active ?? false)
                   .Select(family => new FamilyName(family, family.GetAttribute<FamilySettingsAttribute>()?.FamilyName ?? string.Empty))
                   .Where(familyInfo => familyInfo.Name != string.Empty);
    }

    public static FamilyName? GetFamilyName(string familyName)
    {
        // Matches the attribute name case-insensitively, so "abc" finds a family named "ABC".
        // Unlike the active list, inactive families match too. The first value Enum.GetValues
        // returns wins, and no match gives FirstOrDefault's default.
        return Enum.GetValues<DeviceFamily>()
                   .Where(family => family.GetAttribute<FamilySettingsAttribute>()?.FamilyName != null && family.GetAttribute<FamilySettingsAttribute>()!.FamilyName!.Equals(familyName, StringComparison.OrdinalIgnoreCase))
                   .Select(family => new FamilyName(family, family.GetAttribute<FamilySettingsAttribute>()?.FamilyName ?? string.Empty))
                   .FirstOrDefault();
    }
}
