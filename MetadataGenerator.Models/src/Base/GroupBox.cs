/*
 * Nested component with a group name, which the debugger display shows.
 */
using System.Diagnostics;
using System.Xml.Serialization;

namespace MetadataGenerator.Models.Base;

[DebuggerDisplay("Group: {GroupName}")]
public class GroupBox : NestedComponent
{
    [XmlAttribute]
    public string GroupName { get; set; }
}
