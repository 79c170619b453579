/*
 * Contract for a holder of components that can list, add, remove by predicate and report whether
 * it has any.
 */
namespace MetadataGenerator.Models.Base;

public interface IComponentContainer
{
    IEnumerable<Component> GetAllComponents();

    void AddComponent(Component component);

    void AddComponents(IEnumerable<Component> components);

    void RemoveComponents(Func<Component, bool> predicate);

    bool HasComponents();

    /// <summary>
    /// Matches by reference and appends the new components at the end, not at the old position.
    /// </summary>
    void ReplaceComponents(Component oldComponent, IComponentContainer newComponents)
    {
        RemoveComponents(c => c == oldComponent);
        AddComponents(newComponents.GetAllComponents());
    }
}
