using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's environment: it drives EnvSpawnBehaviour each frame, scrolls the background and
/// recycles the enemies into their pool.
/// </summary>
public class GameRunEnvCtrl : AbstractBehaviour
{
    /// <summary>
    /// The background's height in world units; it wraps after scrolling that far.
    /// </summary>
    private const float BackgroundHeight = 19.2f;

    private EnvSpawnBehaviour m_EnvSpawn;

    private Transform m_Background;

    private Vector3 m_BackgroundStartPos;

    private GameLevel m_LevelData;

    private List<EnemyEntity> m_Enemies = new List<EnemyEntity>();

    private bool m_EnableSpawn;

    private bool m_ScrollEnable;

    private float m_ScrollSpeed;

    protected override void GetMemberReference()
    {
        m_EnvSpawn = GetComponent<EnvSpawnBehaviour>();
        m_Background = GameObject.Find("Background").transform;
        m_BackgroundStartPos = m_Background.position;
    }

    protected override void OnInit()
    {
    }

    protected override void OnUpdate()
    {
        if (m_EnableSpawn && m_Enemies.Count > 0)
        {
            m_EnvSpawn.SpawnEnemy(m_Enemies);
        }
        if (m_ScrollEnable)
        {
            Vector3 pos = m_Background.position;
            pos.y -= m_ScrollSpeed * Time.deltaTime;
            if (pos.y <= m_BackgroundStartPos.y - BackgroundHeight)
            {
                pos.y += BackgroundHeight;
            }
            m_Background.position = pos;
        }
    }

    /// <summary>
    /// Takes the level and its enemies, then asks for the scroll speed (SetScrollSpeed).
    /// </summary>
    public void SetEnvData(GameLevel level, List<EnemyEntity> enemies)
    {
        m_LevelData = level;
        m_Enemies = enemies;
        ResetEnemySpawnTime();
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.SetScrollSpeed);
    }

    /// <summary>
    /// The background scrolls at the ship's speed times the level's ScrollSpeed.
    /// </summary>
    public void SetScrollSpeed(float shipSpeed)
    {
        m_ScrollSpeed = shipSpeed * m_LevelData.ScrollSpeed;
    }

    public void SetScrollEnable(bool enable)
    {
        m_ScrollEnable = enable;
    }

    public void ResetScrollBG()
    {
        m_Background.position = m_BackgroundStartPos;
    }

    public void EnableSpawn(bool enable)
    {
        m_EnableSpawn = enable;
    }

    public void ResetSpawnTimer()
    {
        m_EnvSpawn.ResetSpawn();
    }

    /// <summary>
    /// Hides the warnings of the enemies on screen and of those spawned later.
    /// </summary>
    public void HideEnemyGravityWarning()
    {
        m_EnvSpawn.HideEnemyGravityWarning();
        foreach (AbstractStarActBehaviour enemy in Object.FindObjectsOfType<AbstractStarActBehaviour>())
        {
            enemy.HideGravityWarning();
        }
    }

    /// <summary>
    /// Recycles the enemies on screen and lets every enemy spawn again at once.
    /// </summary>
    public void ResetEnemyData()
    {
        foreach (AbstractStarActBehaviour enemy in Object.FindObjectsOfType<AbstractStarActBehaviour>())
        {
            DestoryEnemy(enemy.gameObject);
        }
        ResetEnemySpawnTime();
    }

    public void ClearEnemy(PoolName pool)
    {
        m_EnvSpawn.ClearEnemy(pool);
    }

    /// <summary>
    /// Recycles the enemy into its pool.
    /// </summary>
    public void DestoryEnemy(GameObject enemy)
    {
        enemy.SetActive(false);
    }

    private void ResetEnemySpawnTime()
    {
        foreach (EnemyEntity enemy in m_Enemies)
        {
            enemy.LastSpawnTime = 0;
        }
    }
}
