using System.Xml.Serialization;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base;

public class CertificateFileTransfer : FileTransfer
{
    /// <summary>
    /// Identifies this kind apart from the plain FileTransfer.
    /// </summary>
    public override ComponentType ComponentType => ComponentType.CertificateFileTransfer;
}

/// <summary>
/// File transfer of a known file kind, with the data types its file may hold.
/// </summary>
public class TypedFileTransfer : FileTransfer
{
    public override ComponentType ComponentType => ComponentType.TypedFileTransfer;

    [XmlAttribute]
    public FileType FileType { get; set; }

    /// <summary>
    /// An absent attribute reads as 0.
    /// </summary>
    [XmlAttribute]
    public int MaxItemCount { get; set; }

    /// <summary>
    /// An absent attribute leaves this null.
    /// </summary>
    [XmlAttribute]
    public string Wildcards { get; set; }

    /// <summary>
    /// Each "DataType" child element adds one entry.
    /// </summary>
    [XmlElement("DataType")]
    public List<FileDataType> DataTypes { get; set; }
}

public class FileDataType
{
    [XmlAttribute]
    public string Name { get; set; }

    [XmlAttribute]
    public string Validate { get; set; }

    [XmlAttribute]
    public int MaxItemCount { get; set; }

    [XmlAttribute]
    public string Wildcards { get; set; }

    [XmlAttribute]
    public string ValidationDependsOn { get; set; }
}
