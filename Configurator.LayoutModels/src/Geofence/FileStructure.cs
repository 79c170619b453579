/*
 * Positional record that wraps a list of FileTable entries as one file's structure.
 */
using System.Collections.Generic;

namespace Configurator.LayoutModels.Geofence;

/// <summary>
/// Record equality compares Tables by list reference, not by list contents.
/// </summary>
public record FileStructure(List<FileTable> Tables);
