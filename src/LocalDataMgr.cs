/*
 * Creating the instance loads the level, enemy and ship tables in that order, so an exception from
 * one stops the later ones. The Load methods then hand back each model's own list, not a copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalDataMgr : Singleton<LocalDataMgr>
{
    private GameLevelModel m_GameLevelModel;
    private EnemyModel m_EnemyModel;
    private ShipModel m_ShipModel;

    public LocalDataMgr()
    {
        m_GameLevelModel = new GameLevelModel();
        m_EnemyModel = new EnemyModel();
        m_ShipModel = new ShipModel();
    }

    public List<GameLevel> LoadGameLevelData()
    {
        return m_GameLevelModel.GetList();
    }

    public List<EnemyEntity> LoadEnemyData()
    {
        return m_EnemyModel.GetList();
    }

    public List<ShipEntity> LoadShipData()
    {
        return m_ShipModel.GetList();
    }
}
