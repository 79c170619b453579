/*
 * Maps XML metadata file names to model types through a static table of anchored name patterns,
 * and lists candidate files either from a disk directory or from an assembly's embedded resources.
 * Callers first gather paths with one of the filter methods, then resolve each path's model type
 * with GetObjectType, or go the other way and find the file for a known type with
 * FindXmlFileInDirectory. Every lookup scans FileTypes with Array.Find, so the first matching
 * entry wins. An unmatched path yields null and a warning, while an unsupported type or a bad
 * directory throws.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using Configurator.Base;
using MetadataGenerator.Exp;
using MetadataGenerator.Models;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.BaseExtension;
using MetadataGenerator.Models.Collections;
using MetadataGenerator.Models.Hardware;
using MetadataGenerator.Models.IoTemplates;
using MetadataGenerator.Models.Layout;
using MetadataGenerator.Models.Lists;
using MetadataGenerator.Models.PinConfiguration;
using MetadataGenerator.Models.RegexValidations;
using MetadataGenerator.SpecExp;
using Microsoft.Extensions.Logging;

namespace MetadataGenerator.Helpers;

public static partial class FilesLoader
{
    private static readonly ILogger         Logger    = LoggingFacade.GetCurrentClassLogger();
    /// <summary>
    /// Lookups in both directions take the first hit: by name pattern in GetObjectType, and by
    /// ObjType in FindXmlFileInDirectory. Every pattern is anchored with ^ and $, so it must match
    /// the whole name it is tested against, not a substring.
    /// </summary>
    private static readonly FileType[]      FileTypes =
    [
        new(BaseXmlRegex(), typeof(Configuration)),
        new(BaseExtensionRegex(), typeof(BaseExtensions)),
        new(CollectionsRegex(), typeof(CollectionConfigurations)),
        new(HardwareRegex(), typeof(HardwareVersionTypes)),
        new(ListsRegex(), typeof(ListConfigurations)),
        new(TemplatesRegex(), typeof(IOTemplates)),
        new(LayoutMetadataRegex(), typeof(Models.Layout.LayoutMetadata)),
        new(LayoutModalsRegex(), typeof(LayoutModals)),
        new(TechnologyPrioritiesRegex(), typeof(TechnologyPriorities)),
        new(ExpRegex(), typeof(Exp.Exp)),
        new(ValidationsRegex(), typeof(ValidationsModel)),
        new(SpecRegex(), typeof(Spec2)),
        new(PinConfigurationRegex(), typeof(PinConfigurations))
    ];

    /// <summary>
    /// File.GetAttributes throws if the path does not exist, so a missing path fails before the
    /// directory check.
    /// </summary>
    public static List<string> FilterFilesFromDirectory(string path)
    {
        if (!File.GetAttributes(path).HasFlag(FileAttributes.Directory))
        {
            Logger.LogError("Metadata can not be loaded from single file");
            throw new NotSupportedException("Metadata can not be loaded from single file");
        }

        // Only the top directory is searched; Directory.GetFiles does not recurse with this
        // overload.
        var fileEntries = Directory.GetFiles(path, "*.xml");
        Logger.LogInformation("Found {FileCount} XML files in {Path}", fileEntries.Length, path);
        return fileEntries.ToList();
    }

    /// <summary>
    /// Finds a relevant XML file for a specified model type T in a directory at a directory path.
    /// </summary>
    /// <typeparam name="T">Type of an entity to find</typeparam>
    /// <param name="directoryPath">The path to a directory</param>
    /// <returns>
    /// The path of the matching file, or null if no file matches
    /// </returns>
    /// <exception cref="DirectoryNotFoundException"></exception>
    /// <exception cref="NotSupportedException"></exception>
    public static string FindXmlFileInDirectory<T>(string directoryPath)
    {
        if (!Directory.Exists(directoryPath))
        {
            Logger.LogError("Directory {DirectoryPath} does not exist", directoryPath);
            throw new DirectoryNotFoundException("Directory " + directoryPath +" does not exist");
        }

        var type = Array.Find(FileTypes, b => b.ObjType == typeof(T));
        if (type == null)
        {
            Logger.LogError("File type of {FileType} is not supported", typeof(T));
            throw new NotSupportedException($"File type of {typeof(T)} is not supported");
        }

        // Only the file name is tested, not the folder. The result is the first match in the order
        // GetFiles returns, or null when nothing matches.
        return Array.Find(Directory.GetFiles(directoryPath, "*.xml"), filePath => type.NamePattern.IsMatch(Path.GetFileName(filePath)));
    }

    public static List<string> FilterFilesFromAssembly(string assemblyName, string path)
    {
        // Resource names are dotted paths, so assembly "A" with path "Configurations.X" keeps
        // names starting "A.Configurations.X.". That prefix test ignores case, but the exclusion
        // checks below use case-sensitive Contains.
        var files = Assembly.Load(assemblyName).GetManifestResourceNames()
            .Where(f => f.StartsWith(assemblyName + "." + path + ".", StringComparison.InvariantCultureIgnoreCase)
            && !f.Contains(".Specs.")
            && !f.Contains(".spec.")
            && !f.Contains(".localization.")
            && !f.Contains(".Presets")
            && !f.Contains("UpdateConfiguration.xml")
            && !f.Contains("Dialogs.xml")
            ).ToList();

        Logger.LogInformation("Found {FileCount} XML files in assembly {AssemblyName} {Path}", files.Count, assemblyName, path);
        return files;
    }

    public static Type GetObjectType(string assemblyName, string filePath, string rootFilePath)
    {
        // Stripping "assembly.Configurations.root." leaves the name relative to the root, such as
        // "Base.xml", or "Layout.Modals.xml" for a resource in a Layout subfolder. Replace removes
        // every occurrence of the prefix, not only a leading one.
        var filePattern = filePath.Replace(assemblyName + ".Configurations." + rootFilePath + ".", "");

        var type = Array.Find(FileTypes, o => o.NamePattern.IsMatch(filePattern));
        if (type == null)
        {
            Logger.LogWarning("The type of {Path} in {Assembly} is not recognized", filePath, assemblyName);
            return null;
        }

        return type.ObjType;
    }
    
    public static Type GetObjectType(string filePath, bool includeFolder)
    {
        var filePattern = Path.GetFileName(filePath);

        if (includeFolder)
        {
            // With the folder included, a file Modals.xml in folder Layout becomes
            // "Layout.Modals.xml", the form LayoutModalsRegex expects. If there is no parent, the
            // null name concatenates as empty and gives ".Modals.xml".
            filePattern = Directory.GetParent(filePath)?.Name + "." + filePattern;
        }

        var type = Array.Find(FileTypes, o => o.NamePattern.IsMatch(filePattern));
        if (type == null)
        {
            Logger.LogWarning("The type of file at {Path} is not recognized", filePath);
            return null;
        }

        return type.ObjType;
    }

    [GeneratedRegex(@"^Base\.xml$")]
    private static partial Regex BaseXmlRegex();
    
    [GeneratedRegex(@"^BaseExtension\.xml$")]
    private static partial Regex BaseExtensionRegex();

    [GeneratedRegex(@"^Collections\.xml$")]
    private static partial Regex CollectionsRegex();

    [GeneratedRegex(@"^Hardware\.xml$")]
    private static partial Regex HardwareRegex();

    [GeneratedRegex(@"^Lists\.xml$")]
    private static partial Regex ListsRegex();

    [GeneratedRegex(@"^Templates\.xml$")]
    private static partial Regex TemplatesRegex();

    /// <summary>
    /// Matches both "Layout.xml" and "LayoutMetadata.xml".
    /// </summary>
    [GeneratedRegex(@"^Layout(?:Metadata)?\.xml$")]
    private static partial Regex LayoutMetadataRegex();

    [GeneratedRegex(@"^Layout.Modals\.xml$")]
    private static partial Regex LayoutModalsRegex();

    [GeneratedRegex(@"^TechnologyPriorities\.xml$")]
    private static partial Regex TechnologyPrioritiesRegex();

    /// <summary>
    /// Accepts any number of digits after a lower- or upper-case first letter, for example
    /// "exp.12.xml" or "Exp.3.xml".
    /// </summary>
    [GeneratedRegex(@"^[Ee]xp\.[0-9]+\.xml$")]
    private static partial Regex ExpRegex();

    [GeneratedRegex(@"^Validations\.xml$")]
    private static partial Regex ValidationsRegex();

    [GeneratedRegex(@"^Spec\.xml$")]
    private static partial Regex SpecRegex();

    [GeneratedRegex(@"^PinConfiguration\.xml$")]
    private static partial Regex PinConfigurationRegex();
}
