/*
 * Holds the dependency node of one parameter. AddDependency collects edges, each paired with a
 * dependency type. SetDependentIds splits a given edge list into visibility and validation id
 * lists, and the other members read those lists. DependentIds merges both lists, and
 * GetDependentIds converts each id to a requested type.
 */
namespace Configurator.ParameterEditor.Models.Parameters;

public class Dependency
{
  public string? Index { get; set; }

  public List<string> DependentIdsByVisibility { get; set; } = [];
  public List<string> DependentIdsByValidation { get; set; } = [];

  /// <summary>
  /// Union drops duplicates, so an id found in both lists appears once.
  /// </summary>
  public IEnumerable<string> DependentIds => DependentIdsByVisibility.Union(DependentIdsByValidation);

  private readonly List<DependencyWithType> _dependencies = [];

  public Dependency()
  {
  }

  public Dependency(string id)
  {
    ArgumentNullException.ThrowIfNull(id);

    Index = id;
  }

  public Dependency(int id)
  {
    Index = id.ToString();
  }

  public void AddDependency(Dependency node, DependencyType dependencyType)
  {
    _dependencies.Add(new DependencyWithType(node, dependencyType));
  }

  public List<DependencyWithType> GetDependencies()
  {
    return _dependencies;
  }

  public void SetDependentIds(List<DependencyWithType> dependencies)
  {
    DependentIdsByVisibility = dependencies
                               .Where(d => d.DependencyType == DependencyType.Visibility)
                               .Select(d => d.Dependency.Index!)
                               .ToList();
    DependentIdsByValidation = dependencies
                               .Where(d => d.DependencyType == DependencyType.Validation)
                               .Select(d => d.Dependency.Index!)
                               .ToList();
  }

  /// <summary>
  /// Each id goes through Convert.ChangeType, so "42" read as int gives 42, and an id that is not a
  /// number throws.
  /// </summary>
  public IEnumerable<T> GetDependentIds<T>()
  {
    return DependentIds.Select(id => (T)Convert.ChangeType(id, typeof(T)));
  }

  /// <summary>
  /// Checks only the id lists, not the edges from AddDependency, so a node with edges is still
  /// empty until SetDependentIds fills the lists.
  /// </summary>
  public bool IsEmpty()
  {
    return DependentIdsByVisibility.Count == 0 && DependentIdsByValidation.Count == 0;
  }
}
