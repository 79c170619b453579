/*
 * Holds a mixed list of loaded documents and requires at least one Spec2 among them when the
 * object is built. Typed lookups then return the first document of the requested type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MetadataGenerator.Models.Layout;
using MetadataGenerator.SpecExp;

namespace MetadataGenerator.Models;

public class SpecDocuments(List<object> documents)
{
    public List<object> Documents { get; init; } = EnsureSpec2Exists(documents);

    private static List<object> EnsureSpec2Exists(List<object> documents)
    {
        if (documents.Any(doc => doc is Spec2) is false)
        {
            throw new ArgumentException("documents do not contain Spec2 instance");
        }

        return documents;
    }
    
    public LayoutMetadata? GetLayout() => GetDocument<LayoutMetadata>();

    /// <summary>
    /// OfType also matches subclasses of T; the result is null when no document fits.
    /// </summary>
    public T? GetDocument<T>() where T : class => Documents.OfType<T>().FirstOrDefault();
    
    /// <summary>
    /// The null-forgiving operator relies on the constructor check having found a Spec2.
    /// </summary>
    public Spec2 GetSpec() => GetDocument<Spec2>()!;
}
