/// <summary>
/// Base of the rows read from the data tables.
/// </summary>
public abstract class AbstractEntity
{
    public int Id { get; set; }
}
