/*
 * Base entry record whose JSON form tags CertificateInfo values with "certificate", so they
 * deserialize back as that subtype.
 */
using System.Text.Json.Serialization;

namespace Configurator.Communication
{
  [JsonDerivedType(typeof(CertificateInfo), "certificate")]
  public record EntryInfo(string Name, string Type, bool IsValid, bool IsPresent, string[] SupportedExtensions);
}
