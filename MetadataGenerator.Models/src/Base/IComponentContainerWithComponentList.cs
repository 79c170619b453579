/*
 * Supplies default IComponentContainer members backed by a mutable Components list, and several of
 * them create the list when it is null.
 */
namespace MetadataGenerator.Models.Base;

public interface IComponentContainerWithComponentList : IComponentContainer
{
    List<Component> Components { get; set; }

    IEnumerable<Component> IComponentContainer.GetAllComponents()
	{
		// A null list reads as empty.
		return Components ?? [];
	}

	void IComponentContainer.AddComponent(Component component)
	{
		// Unlike AddComponents, this does not create the list, so Components must already be
		// non-null.
		Components.Add(component);
	}

	void IComponentContainer.AddComponents(IEnumerable<Component> components)
	{
		// A null input is ignored before the list is created.
		if (components == null) 
			return;
		Components ??= [];
		Components.AddRange(components);
	}

	void IComponentContainer.RemoveComponents(Func<Component, bool> predicate)
	{
		Components ??= [];
		Components.RemoveAll(predicate.Invoke);
	}
	
	bool IComponentContainer.HasComponents()
	{
		return Components is { Count: > 0 };
	}
}
