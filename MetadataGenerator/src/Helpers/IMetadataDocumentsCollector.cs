/*
 * Contract for querying metadata by device family and hardware version. It covers hardware info
 * and types, typed documents with an optional deep clone, available families and their latest
 * software version, spec availability and ids, spec documents wrapped in a Result, and the
 * softwares defined for a hardware type.
 */
using Configurator.Base.Device;
using Configurator.Shared.Web;
using MetadataGenerator.Models;
using MetadataGenerator.Models.BaseExtension;
using MetadataGenerator.Models.Hardware;
using System;
using System.Collections.Generic;

namespace MetadataGenerator.Helpers;

public interface IMetadataDocumentsCollector
{
    public const string ExpConfigurationDirectoryName = "configurations-exp";

    HardwareInfo GetHardwareInfo();

    HardwareVersionType GetHardware(string hardwareVersion);

    T GetDocument<T>(DeviceFamily deviceFamily, bool deepClone = true) where T : class;

    DeviceFamily GetDeviceFamily(string hardwareVersion);

    DeviceFamily GetDeviceFamilyWithoutFilter(string hardwareVersion);

    IEnumerable<DeviceFamily> GetAvailableConfigurationDeviceFamilies();

    Version GetLatestSoftwareVersion(DeviceFamily deviceFamily);

    bool IsSpecAvailable(int specId);

    Result<SpecDocuments> GetSpec(DeviceFamily deviceFamily, int specId);

    int[] GetSpecIdsForFamily(DeviceFamily deviceFamily);

    /// <summary>
    /// The parameter type is spelled out with its namespace, so it is the
    /// Configurator.Configuration.Models.Hardware type, which may differ from the
    /// HardwareVersionType returned by GetHardware.
    /// </summary>
    List<Software> GetSoftwaresForHardware(Configurator.Configuration.Models.Hardware.HardwareVersionType deviceType);

    string GetBaseOfVersion(DeviceFamily deviceFamily, string hardwareVersion);
}
