using UnityEngine;

/// <summary>
/// Turns the player's input into the ship's target position.
/// </summary>
public abstract class AbstractInput
{
    /// <summary>
    /// The ship's new target, or Vector3.zero when there is none.
    /// </summary>
    public abstract Vector3 CheckMove(Vector3 currentPos, bool enableMove);

    /// <summary>
    /// Makes the ship's position the reference that the next drag moves from.
    /// </summary>
    public abstract void InitPos(Vector3 pos);
}
