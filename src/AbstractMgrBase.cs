/// <summary>
/// Base of the scene managers, the first scripts a scene runs.
/// </summary>
public abstract class AbstractMgrBase : AbstractBehaviour
{
}
