/*
 * Runs the level clock from OnUpdate. CountLevelTimer sets the duration and starts counting,
 * ResetLevelTimer restarts from zero, and SuspendCountLevelTimer pauses without losing the elapsed
 * time. Each frame that isn't paused dispatches the clamped fraction of the duration that has
 * passed. Once that fraction reaches 1, the timer stops itself and dispatches stop-spawn, success
 * and reward in that order. The Load methods return the first record whose Id matches, or null.
 */
using UnityEngine;

/// <summary>
/// The run's data and level timer: the timer sends the level's progress each frame and, when the
/// level's time has run, ends the level.
/// </summary>
public class LevelDataCtrl : AbstractBehaviour
{
    private float m_LevelDuration;

    private float m_LevelTimer;

    private bool m_Counting;

    private bool m_Suspend;

    protected override void GetMemberReference()
    {
    }

    protected override void OnInit()
    {
    }

    protected override void OnUpdate()
    {
        // Pausing leaves m_LevelTimer as it is, so resuming continues from there. Before
        // CountLevelTimer is first called, m_Counting is false and nothing happens.
        if (!m_Counting || m_Suspend)
        {
            return;
        }
        m_LevelTimer += Time.deltaTime;
        // Clamp01 caps the last frame's report at 1: a 60-second level at 60.02 seconds sends 1,
        // not about 1.0003.
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.LevelDurationCount, Mathf.Clamp01(m_LevelTimer / m_LevelDuration));
        if (m_LevelTimer >= m_LevelDuration)
        {
            // This is cleared before the end events go out, so they are sent once. Counting only
            // resumes through CountLevelTimer or ResetLevelTimer.
            m_Counting = false;
            Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.EnterNextLevelStopSpawn);
            Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.SuccessLevel);
            Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.GetBounce);
        }
    }

    public void CountLevelTimer(float duration)
    {
        m_LevelDuration = duration;
        ResetLevelTimer();
    }

    public void ResetLevelTimer()
    {
        m_LevelTimer = 0;
        m_Counting = true;
    }

    public void SuspendCountLevelTimer(bool suspend)
    {
        m_Suspend = suspend;
    }

    public GameLevel LoadLevelData(int levelId)
    {
        return Singleton<LocalDataMgr>.Instance.LoadGameLevelData().Find(l => l.Id == levelId);
    }

    public EnemyEntity LoadEnemyData(int enemyId)
    {
        return Singleton<LocalDataMgr>.Instance.LoadEnemyData().Find(e => e.Id == enemyId);
    }

    public ShipEntity LoadShipWithID(int shipId)
    {
        return Singleton<LocalDataMgr>.Instance.LoadShipData().Find(s => s.Id == shipId);
    }

    /// <summary>
    /// The ship at the speed the player owns it with.
    /// </summary>
    public ShipEntity LoadShipWithIDFromOwnShips(int shipId)
    {
        string ownShips = Singleton<UserPeresistData>.Instance.GetUserResource().OwnShips;
        // ApplyOwnShips sets the bought flag and saved speed on the ships LocalDataMgr returns,
        // and Find then picks one of them by Id.
        return UserPeresistData.ApplyOwnShips(ownShips).Find(s => s.Id == shipId);
    }
}
