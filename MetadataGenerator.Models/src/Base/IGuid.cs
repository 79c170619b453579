/*
 * Declares a read-write string Guid for types that carry an identifier.
 */
namespace MetadataGenerator.Models.Base;

public interface IGuid
    {
        public string Guid { get; set; }
    }
