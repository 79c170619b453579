/*
 * Holds a hardware family name with a modification number, printed as "family:modification".
 */
namespace MetadataGenerator.Helpers;

public readonly struct HwVersionStruct(string family, int hwModification)
{
    public string   Family          {get;} = family;

    public int      HwModification  {get;} = hwModification;

    public override string ToString () => $"{Family}:{HwModification}";
}
