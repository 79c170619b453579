/*
 * Checks that the documents loaded for a device family include each required document type,
 * logging a warning for each missing type and returning the missing names.
 */
using System;
using Configurator.Base.Device;
using MetadataGenerator.Models.BaseExtension;
using MetadataGenerator.Models.Hardware;
using MetadataGenerator.Models.Layout;
using Microsoft.Extensions.Logging;

namespace MetadataGenerator.Helpers;

internal static class ConfigurationDocumentValidator
{
  private static readonly ILogger Logger = Configurator.Base.LoggingFacade.GetCurrentClassLogger();
  private static readonly List<Type> RequiredDocumentTypes = new()
  {
    typeof(BaseExtensions),
    typeof(LayoutMetadata),
    typeof(HardwareVersionTypes)
  };

  internal static bool ValidateConfiguration(DeviceFamily family, List<object> documents, out List<string> missingDocuments)
  {
    Logger.LogInformation("Validating {Family}'s documents", family);
    missingDocuments = [];
    foreach (Type requiredDocumentType in RequiredDocumentTypes)
    {
      // The runtime type must equal the required type exactly, so a derived type does not satisfy
      // it.
      if (documents.All(document => document.GetType() != requiredDocumentType))
      {
        Logger.LogWarning("Family {Family} does not contain the required document: {RequiredDocumentName}", family, requiredDocumentType.Name);
        missingDocuments.Add(requiredDocumentType.Name);
      }
    }

    // The method succeeds only when nothing is missing; missingDocuments is always assigned and is
    // empty on success.
    return missingDocuments.Count == 0;
  }
}
