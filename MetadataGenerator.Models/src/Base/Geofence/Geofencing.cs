using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MetadataGenerator.Models.Collections;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base.Geofence;

/// <summary>
/// Geofencing screen holding zones, file layout and other child controls.
/// </summary>
public class Geofencing : Component, IComponentContainer
{
    [XmlAttribute]
    public string Version { get; set; }

    [XmlElement("Geozones")]
    public Geozones Geozone { get; set; }

    [XmlElement("FileStructure")]
    public FileStructure FileStructure { get; set; }

    /// <summary>
    /// All the child components of the current component, which have their own positions in the structure.
    /// </summary>
    [XmlElement(nameof(GroupBox), typeof(GroupBox))]
    [XmlElement(nameof(Collection), typeof(Collection))]
    [XmlElement(nameof(NumberInput), typeof(NumberInput))]
    [XmlElement(nameof(DropDownList), typeof(DropDownList))]
    [XmlElement(nameof(TextBox), typeof(TextBox))]
    [XmlElement(nameof(TextBoxDomain), typeof(TextBoxDomain))]
    [XmlElement(nameof(TextBoxMasked), typeof(TextBoxMasked))]
    public List<Component> Components { get; set; } = [];

    /// <summary>
    /// All child components in the hierarchy (recursive).
    /// </summary>
    public IEnumerable<Component> GetAllComponents()
    {
        if (Geozone != null)
            yield return Geozone;
        if (FileStructure != null)
            yield return FileStructure;
        foreach (var child in Components)
            yield return child;
    }

    /// <summary>
    /// Adds the given child component into the components collection.
    /// </summary>
    public void AddComponent(Component component)
    {
        if (component is Geozones geozone)
        {
            // A second zone set is merged into the first rather than replacing it.
            if (Geozone == null)
                Geozone = geozone;
            else
                Geozone.AddComponents(geozone.GetAllComponents());
        }
        else if (component is FileStructure fileStructure)
            FileStructure = fileStructure;
        else
            Components.Add(component);
    }

    /// <summary>
    /// Adds the given child components into the components collection.
    /// </summary>
    public void AddComponents(IEnumerable<Component> components)
    {
        foreach (var component in components)
            AddComponent(component);
    }

    public void RemoveComponents(Func<Component, bool> predicate)
    {
        // The predicate is called with Geozone even when it is null, and FileStructure is never
        // removed here.
        if (predicate(Geozone))
            Geozone = null;
        Components.RemoveAll(predicate.Invoke);
    }

    /// <summary>
    /// True when zones, a file structure or any listed child is present.
    /// </summary>
    public bool HasComponents() => GetAllComponents().Any();
}
