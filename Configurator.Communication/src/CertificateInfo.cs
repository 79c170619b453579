/*
 * Certificate entry that computes IsValid from its dates: true only when ValidTo is strictly after
 * ValidFrom, so equal dates give false.
 */
using System;

namespace Configurator.Communication
{
  public record CertificateInfo(string Name, string Type, bool IsPresent, DateTimeOffset ValidFrom, DateTimeOffset ValidTo, string[] SupportedExtensions) : EntryInfo(Name, Type, ValidTo > ValidFrom, IsPresent, SupportedExtensions);
}
