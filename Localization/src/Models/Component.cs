/*
 * XML shape of a component: a Type attribute and repeated Translation elements.
 */
using System.Xml.Serialization;
using Localization.Client;

namespace Localization.Models;

public class Component
{
    [XmlAttribute]
    public string Type { get; set; }

    [XmlElement("Translation")]
    public List<Translation> Translations { get; set; }
}
