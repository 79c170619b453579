/*
 * Read-only sensor id and name, fixed by the constructor.
 */
namespace Configurator.LayoutModels.Lls;

public class LlsSensor
{
    public LlsSensor(int id, string name)
    {
        Id = id;
        Name = name;
    }

    public int Id { get; }

    public string Name { get; }
}
