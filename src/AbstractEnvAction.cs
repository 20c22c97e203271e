/// <summary>
/// Base of the environment's actions, such as spawning enemies.
/// </summary>
public abstract class AbstractEnvAction : AbstractBehaviour
{
}
