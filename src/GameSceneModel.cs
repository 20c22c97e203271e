/// <summary>
/// 游戏场景实体初始化
/// </summary>
public class GameSceneModel : AbstractModel<GameSceneModel, GameSceneEntity>
{
    /// <summary>
    /// AbstractModel resolves this name under the streaming assets folder.
    /// </summary>
    protected override string FileName
    {
        get { return "GameScene.data"; }
    }

    /// <summary>
    /// Only Id goes through int.Parse; SceneName and SceneNpcID keep the raw cell text.
    /// </summary>
    protected override GameSceneEntity MakeEntity(GameDataTableParser parse)
    {
        return new GameSceneEntity()
        {
            Id = int.Parse(parse.GetFieldValue("Id")),
            SceneName = parse.GetFieldValue("SceneName"),
            SceneNpcID = parse.GetFieldValue("SceneNpcID"),
        };
    }
}
