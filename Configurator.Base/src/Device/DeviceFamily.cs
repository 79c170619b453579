/*
 * Adds metadata and rules for DeviceFamily values: two attributes that can be placed on enum
 * fields, a fixed ordering index per family, and a check for which families count as the new
 * platform.
 */
using System.Linq.Expressions;
using Configurator.Base.Extensions;

namespace Configurator.Base.Device;

[AttributeUsage(AttributeTargets.Field)]
public class FamilySettingsAttribute : Attribute
{
    public string FamilyName { get; private set; }
    public bool Active { get; private set; }

    /// <summary>
    /// A family marked with only a name is active by default.
    /// </summary>
    public FamilySettingsAttribute(string familyName)
    {
        FamilyName = familyName;
        Active = true;
    }

    public FamilySettingsAttribute(string familyName, bool active)
    {
        FamilyName = familyName;
        Active = active;
    }
}

[AttributeUsage(AttributeTargets.Field)]
public class DefaultFamilyAttribute : Attribute
{
}

public static class DeviceFamilyRules
{
    public static int GetHardwareOrderIndex(DeviceFamily deviceFamily)
    {
        // FTC sorts first and ATX last among the listed families; any other value gets 99, so it
        // sorts after all of them.
        return deviceFamily switch
        {
            DeviceFamily.FTC => 0,
            DeviceFamily.FMB => 1,
            DeviceFamily.FMB640 => 2,
            DeviceFamily.TAT => 3,
            DeviceFamily.ATX => 4,
            _ => 99
        };
    }
}

public static class DeviceFamilyExtensions
{
    public static bool IsNewPlatform(this DeviceFamily deviceFamily)
    {
        return deviceFamily is DeviceFamily.ATX or DeviceFamily.LOC;
    }
}
