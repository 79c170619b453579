/*
 * XML shape of an option: a Value attribute with Label, Tooltip and Description child elements.
 */
using System.Xml.Serialization;

namespace Localization.Models;

public class Option
{
    [XmlAttribute]
    public string Value { get; set; }
    public string Label { get; set; }
    public string Tooltip { get; set; }
    public string Description { get; set; }
}
