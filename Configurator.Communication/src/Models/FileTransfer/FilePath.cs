/*
 * Holds one file's full path together with its relative path.
 */
namespace Configurator.Communication.Models.FileTransfer;

public record FilePath(string FullPathToFile, string RelativePathToFile);
