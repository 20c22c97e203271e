using UnityEngine;

/// <summary>
/// Lifecycle base of the game's components: Awake runs GetMemberReference, Start runs OnInit,
/// Update runs OnUpdate, FixedUpdate runs OnFixedUpdate and OnDestroy runs DestroySelf.
/// </summary>
public abstract class AbstractBehaviour : MonoBehaviour
{
    private void Awake()
    {
        GetMemberReference();
    }

    private void Start()
    {
        OnInit();
    }

    private void Update()
    {
        OnUpdate();
    }

    private void FixedUpdate()
    {
        OnFixedUpdate();
    }

    private void OnDestroy()
    {
        DestroySelf();
    }

    protected abstract void GetMemberReference();

    protected abstract void OnInit();

    protected virtual void OnUpdate()
    {
    }

    protected virtual void OnFixedUpdate()
    {
    }

    protected virtual void DestroySelf()
    {
    }
}
