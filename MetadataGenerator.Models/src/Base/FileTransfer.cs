/*
 * Component with a fixed FileTransfer type that describes a transferable file by name, path,
 * allowed formats and transfer type, and whether it may be deleted.
 */
using MetadataGenerator.Models.Enum;
using System.Xml.Serialization;

namespace MetadataGenerator.Models.Base;

public class FileTransfer : Component
{
    public override ComponentType ComponentType { get { return ComponentType.FileTransfer; } }

    [XmlAttribute]
    public string FileName { get; set; }

    [XmlAttribute]
    public string Path { get; set; }

    [XmlAttribute]
    public bool AllowDelete { get; set; } = false;

    [XmlAttribute("TransferType")]
    public string TransferTypeString
    {
        get => TransferType.ToString();
        // A missing or unknown transfer type string falls back to TransferTypes.Custom.
        set => TransferType = System.Enum.TryParse(value, out TransferTypes type)
            ? type
            : TransferTypes.Custom;
    }

    [XmlIgnore]
    public TransferTypes TransferType { get; set; }

    [XmlAttribute]
    public string SupportedFormats { get; set; }
    
    /// <summary>
    /// Replaces all base checks: it is removed exactly when Guid is null, empty or whitespace.
    /// </summary>
    public override bool CanRemove(ConfigurationContext context)
    {
        return string.IsNullOrWhiteSpace(Guid);
    }
}
