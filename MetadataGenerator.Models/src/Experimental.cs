using MetadataGenerator.Models.BaseExtension.Environments;
using MetadataGenerator.Models.Hardware;
using System;
using System.Xml.Serialization;

namespace MetadataGenerator.Models
{
    /// <summary>
    /// Represents an experimental configuration.
    /// </summary>
    public class Experimental
    {
        /// <summary>
        /// Gets or sets the ID of the experimental configuration.
        /// </summary>
        [XmlAttribute("Id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the experimental configuration.
        /// </summary>
        [XmlAttribute("Name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the experimental configuration.
        /// </summary>
        [XmlAttribute("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the UUID of the experimental configuration.
        /// </summary>
        [XmlAttribute("UUID")]
        public Guid UUID { get; set; }

        /// <summary>
        /// Gets or sets the hardware version types of the experimental configuration.
        /// </summary>
        [XmlElement("HardwareVersionTypes")]
        public HardwareVersionTypes HardwareVersionTypes { get; set; }

        /// <summary>
        /// Gets or sets the environments of the experimental configuration.
        /// </summary>
        [XmlElement("Environments")]
        public SoftwareEnvironments Environments { get; set; }
    }
}
