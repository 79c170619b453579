using System.Collections.Generic;
using System.Xml.Serialization;

namespace MetadataGenerator.Models
{
    /// <summary>
    /// Represents a collection of experimental configurations.
    /// </summary>
    public class Experimentals
    {
        /// <summary>
        /// Gets or sets the experimental configurations.
        /// </summary>
        [XmlElement(nameof(Experimental))]
        public List<Experimental> ExperimentalConfigurations { get; set; }
    }
}
