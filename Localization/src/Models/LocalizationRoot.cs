/*
 * Root of the localization XML: a language info element followed by repeated Component, Control
 * and Parameter elements.
 */
using System.Xml.Serialization;

namespace Localization.Models;

public class LocalizationRoot
{
    public LanguageInfo Info { get; set; }

    [XmlElement("Component")]
    public List<Component> Components { get; set; }

    [XmlElement("Control")]
    public List<Control> Controls { get; set; }

    [XmlElement("Parameter")]
    public List<Parameter> Parameters { get; set; }
}
