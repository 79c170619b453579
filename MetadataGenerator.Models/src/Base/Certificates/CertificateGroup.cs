using System.Xml.Serialization;

namespace MetadataGenerator.Models.Base.Certificates;

/// <summary>
/// Certificates of one group (the "Certificates" element) that can be uploaded to the device.
/// </summary>
public class CertificateGroup : Component
{
    [XmlAttribute]
    public string Group { get; set; }

    [XmlElement("Certificate")]
    public List<CertificateComponent> CertificateComponents { get; set; } = [];
}

public class CertificateComponent
{
    [XmlAttribute]
    public string LocalizationKey { get; set; }

    [XmlAttribute]
    public string Tag { get; set; }

    [XmlAttribute]
    public string AllowedExtensions { get; set; }
}
