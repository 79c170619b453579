/*
 * XML shape of a parameter: an Id attribute, Label, Tooltip and Description elements, and repeated
 * Option elements.
 */
using System.Xml.Serialization;

namespace Localization.Models;

public class Parameter
{
    [XmlAttribute]
    public string Id { get; set; }

    public string Label { get; set; }
    public string Tooltip { get; set; }
    public string Description { get; set; }

    [XmlElement("Option")]
    public List<Option> Options { get; set; }
}
