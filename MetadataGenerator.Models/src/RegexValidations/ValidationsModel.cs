using System.Xml.Serialization;

namespace MetadataGenerator.Models.RegexValidations;

/// <summary>
/// Root of Validations.xml: named regular expressions for text parameters.
/// </summary>
[XmlRoot("Validations")]
public class ValidationsModel
{
    [XmlElement("Validation")]
    public List<Validation> Validations { get; set; } = [];
}

public class Validation
{
    [XmlAttribute]
    public string Name { get; set; }

    [XmlAttribute]
    public string Regex { get; set; }

    [XmlAttribute]
    public string ValidationMessageId { get; set; }
}
