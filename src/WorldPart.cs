/// <summary>
/// A pair of a world part id and its name, both set in the constructor and changeable later.
/// </summary>
public class WorldPart
{
    public WorldPart(WorldPartId id, string name)
    {
        this.Name = name;
        this.Id = id;
    }

    public WorldPartId Id { get; set; }

    public string Name { get; set; }
}
