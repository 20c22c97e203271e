/// <summary>
/// Base of the UI components.
/// </summary>
public abstract class UIBase : AbstractBehaviour
{
}
