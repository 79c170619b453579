/*
 * Groups a stream with its filename and a name as one value.
 */
using System.IO;
using Stream = System.IO.Stream;

namespace Configurator.Communication;

/// <summary>
/// Record equality compares Stream by reference and both strings by value.
/// </summary>
public record NamedStream(
  Stream Stream,
  string Filename,
  string Name
);
