/*
 * Runs a single level of the runner scene. It caches the scene's controllers and subscribes
 * handlers to observer events. It builds the level from the player's current level record, then
 * routes launch, game-over, revive, restart, skill, gravity and level-complete events to the
 * player, environment, level-timer and UI controllers. The handlers share m_UserData, m_LevelData
 * and m_SelectedShip, plus the flags m_GameIsRun and m_WaitRelife, which carry state from a revive
 * to the next launch. Finishing a level saves the user's progress and loads the GameStart scene.
 */
using Assets.EndlessRunnerResources.Scripts;
using DemoFramework.Mgr.EventObserver;
using LitJson;
using Together;
using System.Collections.Generic;
using UnityEngine;

public class GameRunMgr : AbstractMgrBase
{
    /// <summary>
    /// When set, GetMemberReference re-initialises the persisted user data and reads the user
    /// resource again.
    /// </summary>
    public bool TestScene;
    private UIGameRunCtrl m_UICtrl;
    private bool m_IsGameOver;
    private PlayerCtrl m_PlayerCtrl;
    private LevelDataCtrl m_LevelDataCtrl;
    private UserResourceEntity m_UserData;
    private GameLevel m_LevelData;
    private GameRunEnvCtrl m_EnvCtrl;
    private ShipEntity m_SelectedShip;
    /// <summary>
    /// Kept as the inverse of suspend in SetSuspendGame, and as the inverse of over in GameOver.
    /// </summary>
    private bool m_GameIsRun;
    /// <summary>
    /// Set by GameOver(false). The next LaunchGameMethod(true) consumes it to re-enable movement
    /// and to delay trigger detection by 3 seconds, then clears it.
    /// </summary>
    private bool m_WaitRelife;
    private SkillCtrl m_SkillCtrl;

    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (m_GameIsRun)
        {
        }
    }

    protected override void DestroySelf()
    {
        // Unsubscribes the same type and content pairs that GetMemberReference registers.
        // EnterGravity, LaunchGame and the skill events sit under PlayerCtrlEvent and the rest
        // under SceneActEvent, so a pair changed there must be changed here too.
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.GameOver, new OnActionHandler(GameOverMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.Relife, new OnActionHandler(RelifeMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.ReStart, new OnActionHandler(RestartMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.ReInit, new OnActionHandler(ReInitMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.LevelDurationCount, new OnActionHandler(LevelCountMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.SuccessLevel, new OnActionHandler(SuccessLevelMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.GetBounce, new OnActionHandler(GetBounceMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.EnterNextLevel, new OnActionHandler(EnterNextLevelMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.EnemyPassBorder, new OnActionHandler(EnemyPassBorderMethod));

        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.EnterGravity, new OnActionHandler(EnterGravityMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.UpdateGravity, new OnActionHandler(UpdateGravityMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.LaunchGame, new OnActionHandler(LaunchGameMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.EnterNextLevelStopSpawn, new OnActionHandler(EnterNextLevelStopSpawnMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.SetScrollSpeed, new OnActionHandler(SetScrollSpeedMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.HideGravityWarning, new OnActionHandler(HideGravityWarningMethod));

        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.LaunchSkill, new OnActionHandler(LaunchSkillMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SkillCoolDowning, new OnActionHandler(SkillCoolDowningMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SkillCoolDownOver, new OnActionHandler(SkillCoolDownOverMethod));
        EventObserverMgr.Instance.RemoveEventListener(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SkillDurationOver, new OnActionHandler(SkillDurationOverMethod));
        GameObjPool.Instance.Dispose();
    }

    protected override void GetMemberReference()
    {
        SceneMgrMaster.Instance.CloseLoader();
        // Each controller is found as a named child of the GameRunCtrls object, so these names
        // must match the scene hierarchy.
        var ctrlObj = GameObject.Find("GameRunCtrls");
        this.m_UICtrl = BaseOption.FindChild<UIGameRunCtrl>(ctrlObj, "UICtrl");
        this.m_PlayerCtrl = BaseOption.FindChild<PlayerCtrl>(ctrlObj, "PlayerCtrl");
        this.m_LevelDataCtrl = BaseOption.FindChild<LevelDataCtrl>(ctrlObj, "LevelDataCtrl");
        this.m_EnvCtrl = BaseOption.FindChild<GameRunEnvCtrl>(ctrlObj, "EnvCtrl");
        this.m_SkillCtrl = BaseOption.FindChild<SkillCtrl>(ctrlObj, "SkillCtrl");

        EventObserverMgr.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.GameOver, new OnActionHandler(GameOverMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.Relife, new OnActionHandler(RelifeMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.ReStart, new OnActionHandler(RestartMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.ReInit, new OnActionHandler(ReInitMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.LevelDurationCount, new OnActionHandler(LevelCountMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.SuccessLevel, new OnActionHandler(SuccessLevelMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.GetBounce, new OnActionHandler(GetBounceMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.EnterNextLevel, new OnActionHandler(EnterNextLevelMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.EnemyPassBorder, new OnActionHandler(EnemyPassBorderMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.UpdateGravity, new OnActionHandler(UpdateGravityMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.EnterNextLevelStopSpawn, new OnActionHandler(EnterNextLevelStopSpawnMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.SetScrollSpeed, new OnActionHandler(SetScrollSpeedMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.HideGravityWarning, new OnActionHandler(HideGravityWarningMethod));

        EventObserverMgr.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.LaunchGame, new OnActionHandler(LaunchGameMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.EnterGravity, new OnActionHandler(EnterGravityMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.LaunchSkill, new OnActionHandler(LaunchSkillMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SkillCoolDowning, new OnActionHandler(SkillCoolDowningMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SkillCoolDownOver, new OnActionHandler(SkillCoolDownOverMethod));
        EventObserverMgr.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SkillDurationOver, new OnActionHandler(SkillDurationOverMethod));

        // In a test scene the data is re-initialised first, so m_UserData ends up referring to the
        // freshly initialised resource.
        m_UserData = UserPeresistData.Instance.GetUserResource();
        if (TestScene)
        {
            //测试场景才重新读取测试数据
            UserPeresistData.Instance.InitData();
            m_UserData = UserPeresistData.Instance.GetUserResource();
        }
    }

    /// <summary>
    /// Order matters here. The level is set up first, play is then paused, and then
    /// LaunchGameMethod(false) shows the launch window, whose button resumes play.
    /// </summary>
    protected override void OnInit()
    {
        GameStartLogic();
        SingletonMono<AudioBackgroundMgr>.Instance.Play(GameTags.GameBgSound);
        m_UICtrl.OpenUIWindow(UIWindowName.GameRunCanvas, WindowUIType.UILaunch, true);
        // GameStartLogic has just enabled movement and spawning. Suspending here turns them off
        // again, so nothing moves or spawns until the launch window starts play.
        SetSuspendGame(true);

        // Passing false keeps the game suspended, reopens the launch window and centres the mask
        // on the player.
        LaunchGameMethod(false);
    }

    /// <summary>
    /// Loads the selected ship from the user's owned ships and hands it to the player controller.
    /// The m_SelectedShip used for scroll speed is loaded separately through LoadShipWithID.
    /// </summary>
    public void InitPlayer()
    {
        UserResourceEntity user = UserPeresistData.Instance.GetUserResource();
        ShipEntity ship = m_LevelDataCtrl.LoadShipWithIDFromOwnShips(user.SelectedShip);

        m_PlayerCtrl.InitPlayer(ship);
    }

    /// <summary>
    /// Switches player movement, the level timer, background scrolling and enemy spawning together.
    /// For example, suspend true turns movement, scroll and spawn off, pauses the timer and leaves
    /// m_GameIsRun false.
    /// </summary>
    private void SetSuspendGame(bool suspend)
    {
        m_PlayerCtrl.EnableMove(!suspend);
        m_LevelDataCtrl.SuspendCountLevelTimer(suspend);
        m_EnvCtrl.SetScrollEnable(!suspend);
        m_EnvCtrl.EnableSpawn(!suspend);
        m_GameIsRun = !suspend;
    }

    private void GameStartLogic()
    {
        InitPlayer();

        m_UICtrl.SetSingleLevel(m_UserData.CurrentLevel);
        GameLevel level = GetCurrentLevelData(m_UserData.CurrentLevel);
        // The ship is cached once and then reused by SetScrollSpeedMethod.
        if (m_SelectedShip == null)
        {
            UserResourceEntity user = UserPeresistData.Instance.GetUserResource();
            m_SelectedShip = m_LevelDataCtrl.LoadShipWithID(user.SelectedShip);
        }

        // Starts the level countdown from the level's LevelDuration. Its progress comes back
        // through LevelDurationCount events.
        m_LevelDataCtrl.CountLevelTimer(level.LevelDuration);
        m_PlayerCtrl.EnableMove(true);
        m_LevelData = level;
        List<EnemyEntity> enemyList = new List<EnemyEntity>();

        // EnemyType holds a comma-separated list of enemy IDs. For example, "3,5" yields the data
        // for enemies 3 and 5, in that order. int.Parse throws on any entry that isn't an integer,
        // which stops the setup before SetEnvData runs.
        string[] enemyTypes = BaseOption.SpliteStr(',', level.EnemyType);
        foreach (var enemyid in enemyTypes)
        {
            int eId = int.Parse(enemyid);
            EnemyEntity enemy = m_LevelDataCtrl.LoadEnemyData(eId);
            enemyList.Add(enemy);
        }
        m_EnvCtrl.SetEnvData(level, enemyList);
        m_EnvCtrl.ResetSpawnTimer();
        m_EnvCtrl.EnableSpawn(true);
        // Levels above 1 hide the gravity warning, and only level 1 shows the prompt.
        if (m_UserData.CurrentLevel > 1)
        {
            m_EnvCtrl.HideEnemyGravityWarning();
        }
        if (m_UserData.CurrentLevel == 1)
        {
            m_UICtrl.ShowPrompt(true);
        }
        else
        {
            m_UICtrl.ShowPrompt(false);
        }
    }

    /// <summary>
    /// With over true, play ends: enemies are reset, the timer is suspended, spawning is off,
    /// gravity is released, and movement and triggers are off. With over false, which revive and
    /// re-init use, the timer and spawning resume and m_WaitRelife is set so the next launch
    /// restores movement and triggers. noAnim skips SetPlayerOver.
    /// </summary>
    private void GameOver(bool over, bool noAnim = false)
    {
        m_IsGameOver = over;
        m_EnvCtrl.ResetEnemyData();
        if (!noAnim)
        {
            m_PlayerCtrl.SetPlayerOver(over);
        }
        m_LevelDataCtrl.SuspendCountLevelTimer(over);
        m_EnvCtrl.EnableSpawn(!over);
        // The player is released from any gravity pull in both cases, so a revived player does not
        // start out captured.
        EnterGravityMethod(false);
        if (!over)
        {
            m_WaitRelife = true;
        }
        else
        {
            m_PlayerCtrl.EnableMove(!over);
            m_PlayerCtrl.EnableTrigger(!over);
        }

        m_GameIsRun = !over;
    }

    private GameLevel GetCurrentLevelData(int level)
    {
        return m_LevelDataCtrl.LoadLevelData(level);
    }

    private EnemyEntity GetEnemyData(int enemyId)
    {
        return m_LevelDataCtrl.LoadEnemyData(enemyId);
    }

    private void HideGravityWarningMethod(object parameter)
    {
        Debug.Log("重力隐藏提示方法执行");
        m_EnvCtrl.HideEnemyGravityWarning();
    }

    /// <summary>
    /// Scroll speed comes from the selected ship's ShipSpeed. The ship is loaded here if
    /// m_SelectedShip is still null.
    /// </summary>
    private void SetScrollSpeedMethod(object parameter)
    {
        if (m_SelectedShip == null)
        {
            m_SelectedShip = m_LevelDataCtrl.LoadShipWithID(m_UserData.SelectedShip);
        }

        m_EnvCtrl.SetScrollSpeed(m_SelectedShip.ShipSpeed);
    }

    private void EnterNextLevelStopSpawnMethod(object parameter)
    {
        m_EnvCtrl.EnableSpawn(false);
    }

    /// <summary>
    /// The parameter must be a boxed bool, or the cast throws. False pauses the game and shows the
    /// launch window. True hides the window, resumes play and resets the player's move position.
    /// </summary>
    private void LaunchGameMethod(object parameter)
    {
        bool isInit = (bool)parameter;
        SetSuspendGame(!isInit);
        // Places the UI mask target at the player's screen position, found through the Player tag
        // and the main camera. If no object carries that tag, player is null and the position
        // lookup throws.
        var maskTarget = m_UICtrl.GetMaskTarget();
        var player = GameObject.FindGameObjectWithTag(GameTags.Player);
        var pos = Camera.main.WorldToScreenPoint(player.transform.position);
        maskTarget.position = pos;
        m_UICtrl.OpenUIWindow(UIWindowName.GameRunCanvas, WindowUIType.UILaunch, !isInit);
        if (isInit)
        {
            m_PlayerCtrl.InitMovePos();

            if (m_WaitRelife)
            {
                m_PlayerCtrl.EnableMove(true);
                // After a revive, movement returns at once but triggers come back only after 3
                // seconds, which gives the player a grace period.
                Timer.Register(3f, () =>
                {
                    m_PlayerCtrl.EnableTrigger(true);
                 }, null, false, false);
                m_WaitRelife = false;
            }
            // On level 1 the prompt is shown and then faded once play starts.
            if (m_UserData.CurrentLevel == 1)
            {
                m_UICtrl.ShowPrompt(true);
                m_UICtrl.StartPromptFade();
            }
            else
            {
                m_UICtrl.ShowPrompt(false);
            }
        }
    }

    private void GetBounceMethod(object parameter)
    {
        m_UICtrl.SetSuccessBounce(m_LevelData);
    }

    /// <summary>
    /// The parameter is an int. Only 1 doubles both rewards and shows an ad; any other value pays
    /// the base amounts. For example, with GetValue 10, GetBounce 4 and multiple 1, PowerCount
    /// gains 20 and minerals or stones gain 8. Otherwise the gains are 10 and 4.
    /// </summary>
    private void EnterNextLevelMethod(object parameter)
    {
        int multiple = (int)parameter;
        int originCount = m_LevelData.GetValue;
        int originBounce = m_LevelData.GetBounce;
        if (multiple == 1)
        {
            originCount *= 2;
            originBounce *= 2;
            TGSDK.ShowAd("YOUR_AD_SCENE_ID");
        }
        m_UserData.PowerCount += originCount;
        // The bounce reward goes to minerals or gemstones according to BounceType. Any other type
        // adds no bounce, although PowerCount was already credited.
        switch ((LevelBounceType)m_LevelData.BounceType)
        {
            case LevelBounceType.Mineral:
                m_UserData.MineralCount += originBounce;
                break;

            case LevelBounceType.GemStone:
                m_UserData.StoneCount += originBounce;
                break;
            default:
                break;
        }

        // The level advances and MaxLevel follows it upward. The data is saved before the scene
        // load, so the progress persists.
        m_UserData.CurrentLevel++;       
        if (m_UserData.CurrentLevel > m_UserData.MaxLevel)
        {
            m_UserData.MaxLevel = m_UserData.CurrentLevel;
        }
        UserPeresistData.Instance.SaveToJson();
        SceneMgrMaster.Instance.LoadScene(SceneType.GameStart);
    }

    /// <summary>
    /// Ends play without the death animation, stops scrolling and triggers, moves the ship forward,
    /// and opens the success window after 0.8 seconds.
    /// </summary>
    private void SuccessLevelMethod(object parameter)
    {
        GameOver(true, true);
        m_EnvCtrl.SetScrollEnable(false);
        m_PlayerCtrl.EnableTrigger(false);       
        m_PlayerCtrl.MoveForward();
        Timer.Register(0.8f, () =>
        {
            m_UICtrl.OpenUIWindow(UIWindowName.GameRunCanvas, WindowUIType.UISuccess, true);
        }, null, false, false);
    }

    private void LevelCountMethod(object parameter)
    {
        // The parameter must be a boxed float. It is passed unchanged to the UI progress display.
        float progress = (float)parameter;
        m_UICtrl.SetLevelProgress(progress);
    }

    /// <summary>
    /// Stops play with the death animation and opens the game-over window after a 1 second delay.
    /// </summary>
    private void GameOverMethod(object parameter)
    {
        GameOver(true, false);
        m_PlayerCtrl.SetPlayerOver(true);
        m_LevelDataCtrl.SuspendCountLevelTimer(true);
        Timer.Register(1f, () =>
        {
            m_UICtrl.OpenUIWindow(UIWindowName.GameRunCanvas, WindowUIType.UIGameOver, true);
        }, null, false, false);
    }

    /// <summary>
    /// Revives the player in place. GameOver(false) resumes the timer and spawning, but
    /// LaunchGameMethod(false) then suspends them again, so the player waits at the launch window.
    /// </summary>
    private void RelifeMethod(object parameter)
    {
        m_UICtrl.ShowAdText("给予奖励");
        GameOver(false, false);
        m_PlayerCtrl.SetPlayerOver(false);
        m_PlayerCtrl.ReLifePlayer();
        m_UICtrl.OpenUIWindow(UIWindowName.GameRunCanvas, WindowUIType.UIGameOver, false);
        LaunchGameMethod(false);
        // RelifeCount drops by one on each revive, and GetInt gives 0 when the key is absent.
        // Stored 2 becomes 1. Stored 1 becomes 0, which shows an ad and leaves -1 stored. From
        // then on, every revive shows an ad and -1 stays stored.
        int lifeCount = PlayerPrefs.GetInt("RelifeCount");
        lifeCount--;
        if (lifeCount <=0)
        {
            //播放直屏广告
            TGSDK.ShowAd("YOUR_AD_SCENE_ID");
            PlayerPrefs.SetInt("RelifeCount", lifeCount - 1);
            lifeCount = -1;
        }
        PlayerPrefs.SetInt("RelifeCount", lifeCount);
    }

    /// <summary>
    /// Spends ShipRelifeHP and saves the change, then swaps the game-over window for the restart
    /// window filled with level info. The level itself is reset only by ReInitMethod.
    /// </summary>
    private void RestartMethod(object parameter)
    {
        UserPeresistData.Instance.ConsumeHP(GameTags.ShipRelifeHP);
        UserPeresistData.Instance.SaveToJson();
        m_UICtrl.OpenUIWindow(UIWindowName.GameRunCanvas, WindowUIType.UIGameOver, false);
        m_UICtrl.OpenUIWindow(UIWindowName.GameRunCanvas, WindowUIType.UIReStart, true);
        m_UICtrl.SetRestartUIProgress();
        m_UICtrl.SetRestartUISlider();
        m_UICtrl.SetRestartUILevel(m_UserData.CurrentLevel, m_UserData.MaxLevel);
    }

    /// <summary>
    /// Resets the level without reloading the scene. It revives the player, restarts the level
    /// timer, clears pooled enemies and the scrolling background, closes the restart window and
    /// returns to the paused launch window. The m_WaitRelife flag set by GameOver(false) delays
    /// triggers on the next launch.
    /// </summary>
    private void ReInitMethod(object parameter)
    {
        GameOver(false);
        m_PlayerCtrl.SetPlayerOver(false);
        m_PlayerCtrl.ReLifePlayer();
        m_LevelDataCtrl.ResetLevelTimer();
        m_EnvCtrl.ClearEnemy(PoolName.Enemy);
        m_EnvCtrl.ResetScrollBG();

        m_UICtrl.OpenUIWindow(UIWindowName.GameRunCanvas, WindowUIType.UIReStart, false);
        m_EnvCtrl.ResetSpawnTimer();
        LaunchGameMethod(false);
    }

    private void SkillDurationOverMethod(object parameter)
    {
        m_PlayerCtrl.RecoverNormalSpeed();
    }

    private void SkillCoolDownOverMethod(object parameter)
    {
    }

    private void SkillCoolDowningMethod(object parameter)
    {
        // The parameter must be a boxed float, which is forwarded to the speed skill's cooldown
        // display.
        float progress = (float)parameter;
        m_UICtrl.UpSpeedCoolDown(progress);
    }

    private void LaunchSkillMethod(object parameter)
    {
        // The speed boost is applied only when SkillCtrl.UpSpeedCoolDown returns true.
        if (m_SkillCtrl.UpSpeedCoolDown())
        {
            m_PlayerCtrl.PlayerUpSpeed();
        }
    }

    private void UpdateGravityMethod(object parameter)
    {
        // The parameter must be a boxed Vector2, or the unboxing throws.
        Vector2 gravity = (Vector2)parameter;
        m_PlayerCtrl.UpdateGravity(gravity);
    }

    /// <summary>
    /// True pulls the player into gravity and false releases them. GameOver calls this directly
    /// with false.
    /// </summary>
    private void EnterGravityMethod(object parameter)
    {
        bool gravity = (bool)parameter;
        if (gravity)
        {
            AppDebug.Log("陷入重力");
        }
        else
        {
            AppDebug.Log("逃脱重力");
        }
        m_PlayerCtrl.EnterGravity(gravity);
    }

    private void EnemyPassBorderMethod(object parameter)
    {
        // The parameter is the enemy GameObject that crossed the border, and it is handed to the
        // environment controller to be removed.
        var enemy = (GameObject)parameter;
        m_EnvCtrl.DestoryEnemy(enemy);
    }
}
