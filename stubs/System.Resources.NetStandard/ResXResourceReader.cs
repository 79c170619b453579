// Stand-in for ResXResourceReader of the ResXResourceReader.NetStandard package, which the package
// registry does not serve: reads the string entries (<data name><value>) of a .resx file. Typed
// entries (a "type" or "mimetype" attribute) are skipped, since nothing here deserializes them.
using System.Collections;
using System.Xml.Linq;

namespace System.Resources.NetStandard;

public sealed class ResXResourceReader : IResourceReader
{
    private readonly string _fileName;

    public ResXResourceReader(string fileName)
    {
        _fileName = fileName ?? throw new ArgumentNullException(nameof(fileName));
    }

    /// <summary>
    /// Each enumeration opens and reads the file again, so the entries can be enumerated after
    /// the reader is disposed.
    /// </summary>
    public IDictionaryEnumerator GetEnumerator()
    {
        var entries = new Hashtable();
        foreach (var data in XDocument.Load(_fileName).Root!.Elements("data"))
        {
            if (data.Attribute("type") != null || data.Attribute("mimetype") != null)
                continue;
            entries[(string)data.Attribute("name")!] = (string?)data.Element("value") ?? string.Empty;
        }

        return entries.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public void Close()
    {
    }

    public void Dispose()
    {
    }
}
