/*
 * Holds one scene-table row: a scene name and an NPC ID kept as text.
 */
using UnityEngine;

public class GameSceneEntity : AbstractEntity
{
    public string SceneName;
    public string SceneNpcID;
}
