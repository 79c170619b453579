/*
 * Pairs a file name with its raw bytes; equality compares the array reference, not its contents.
 */
namespace Configurator.Communication.Models.FileTransfer;

public readonly record struct DownloadedFile(string FileName, byte[] Bytes);
