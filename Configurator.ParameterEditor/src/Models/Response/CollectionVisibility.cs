/*
 * Adds per-item visibility flags. A merge copies the other side's items over matching keys and
 * keeps the remaining keys. It ignores other types and empty collections.
 */
namespace Configurator.ParameterEditor.Models.Response;

public abstract class CollectionVisibility : Visibility
{
  public Dictionary<string, bool>? Collection { get; set; }

  public override void MergeWith(Visibility visibility)
  {
    if (visibility is not CollectionVisibility collectionVisibility)
      return;

    if (!(collectionVisibility.Collection?.Count > 0))
      return;


    Collection ??= [];

    foreach (KeyValuePair<string, bool> keyValuePair in collectionVisibility.Collection!)
    {
      Collection[keyValuePair.Key] = keyValuePair.Value;
    }
  }
}
