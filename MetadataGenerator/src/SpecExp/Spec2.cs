using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MetadataGenerator.SpecExp;

/// <summary>
/// Spec contains List of properties fillings on layout
/// </summary>
[XmlRoot("Spec")]
public sealed class Spec2
{
    [XmlAttribute("Id")]
    public int Id { get; set; }

    /// <summary>
    /// Defaults to 1 when the attribute is absent.
    /// </summary>
    [XmlAttribute("Version")]
    public int Version { get; set; } = 1;

    /// <summary>
    /// FW title
    /// </summary>
    [XmlAttribute("Description")]
    public string Description { get; set; }

    /// <summary>
    /// GUID of FW
    /// </summary>
    [XmlAttribute("UUID")]
    public Guid UUID { get; set; }

    /// <summary>
    /// Defaults to "1.0" when the attribute is absent.
    /// </summary>
    [XmlAttribute("MinSoftwareVersion")]
    public string MinSoftwareVersion { get; set; } = "1.0";

    public RemoveComponents Remove { get; set; }

    public AddComponents Add { get; set; }
}
