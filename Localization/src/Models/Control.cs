/*
 * XML shape of a control entry, whose Uid and width limits are read as attribute strings.
 */
using System.Xml.Serialization;

namespace Localization.Models;

public class Control
{
    [XmlAttribute]
    public string Uid { get; set; }

    [XmlAttribute]
    public string Width { get; set; }

    [XmlAttribute]
    public string MinWidth { get; set; }

    [XmlAttribute]
    public string MaxWidth { get; set; }
}
