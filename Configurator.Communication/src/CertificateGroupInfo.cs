/*
 * Describes a named, typed group that holds an array of entry records.
 */
namespace Configurator.Communication
{
  public record CertificateGroupInfo(string Name, string Type, string Description, EntryInfo[] Entries);
}
