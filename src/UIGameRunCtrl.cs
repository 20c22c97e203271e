/*
 * Finds the run canvas's widgets by name in GetMemberReference and hides them behind small setter
 * methods. It also bridges events: the skill button dispatches LaunchSkill, and closing the
 * game-over window dispatches ReStart. SetLevelProgress keeps the value in m_Progress so the
 * restart window can show it later as a percentage and a slider. Rewards are held in
 * m_SuccessLevel and written into the success window when it opens, or at once if it is already
 * open, so SetSuccessBounce and opening may come in either order.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The run screen's UI: level bar, level progress, control prompt, skill button and the run
/// canvas's windows, for GameRunMgr.
/// </summary>
public class UIGameRunCtrl : UIBase
{
    /// <summary>
    /// Seconds the control prompt shows before it fades.
    /// </summary>
    private const float PromptFadeTime = 3f;

    private UILevelBar m_LevelBar;

    private Slider m_LevelProgress;

    private GameObject m_Prompt;

    private Text m_AdText;

    private Slider m_SkillCoolDown;

    private UILaunch m_Launch;

    private UIRestart m_Restart;

    private UISuccess m_Success;

    private float m_Progress;

    private GameLevel m_SuccessLevel;

    protected override void DestroySelf()
    {
        // Pairs with the RegisterAction in GetMemberReference. A new delegate over the same
        // instance and method compares equal to the one that was registered.
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.CloseWindowUI, new OnActionHandler(this.CloseWindowMethod));
    }

    protected override void GetMemberReference()
    {
        GameObject canvas = BaseOption.GetCanvas(UIWindowName.GameRunCanvas);
        m_LevelBar = BaseOption.FindChild<UILevelBar>(canvas, "RunLevelBar");
        m_LevelProgress = BaseOption.FindChild<Slider>(canvas, "LevelProgress");
        m_Prompt = BaseOption.FindChild(canvas, "Prompt");
        m_AdText = BaseOption.FindChild<Text>(canvas, "AdText");
        m_SkillCoolDown = BaseOption.FindChild<Slider>(canvas, "SkillCoolDown");
        // These windows are found by their WindowUIType name, the same lookup
        // UIWindowBase.SetWindowOpen uses, so the fields point at the objects OpenUIWindow shows
        // and hides.
        m_Launch = BaseOption.FindChild<UILaunch>(canvas, WindowUIType.UILaunch.ToString());
        m_Restart = BaseOption.FindChild<UIRestart>(canvas, WindowUIType.UIReStart.ToString());
        m_Success = BaseOption.FindChild<UISuccess>(canvas, WindowUIType.UISuccess.ToString());
        BaseOption.FindChild<Button>(canvas, "SkillBut").onClick.AddListener(() =>
        {
            Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.LaunchSkill);
        });
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.CloseWindowUI, new OnActionHandler(this.CloseWindowMethod));
    }

    protected override void OnInit()
    {
    }

    /// <summary>
    /// The revive window's close button declines the revive, as the end of its countdown does.
    /// </summary>
    private void CloseWindowMethod(object parameter)
    {
        // Only the game-over window's close leads to a restart; closes of other window types are
        // ignored here. The cast expects the event's parameter to be a WindowUIType.
        if ((WindowUIType)parameter == WindowUIType.UIGameOver)
        {
            Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.ReStart);
        }
    }

    public void OpenUIWindow(string canvasName, WindowUIType type, bool open)
    {
        UIWindowBase.SetWindowOpen(canvasName, type, open);
        // The window-specific setup runs after SetWindowOpen has made the window active. A close
        // does no extra work here.
        if (open && type == WindowUIType.UILaunch)
        {
            m_Launch.LaunchInit();
        }
        if (open && type == WindowUIType.UISuccess)
        {
            ShowSuccessBounce();
        }
    }

    public Transform GetMaskTarget()
    {
        return m_Launch.Target.transform;
    }

    public void SetSingleLevel(int level)
    {
        m_LevelBar.SetSingleLevel(level);
    }

    public void ShowPrompt(bool show)
    {
        m_Prompt.SetActive(show);
    }

    /// <summary>
    /// The prompt fades after PromptFadeTime, and then the enemies' gravity warnings hide.
    /// </summary>
    public void StartPromptFade()
    {
        // The prompt is hidden by this delayed callback, so a ShowPrompt(true) made during the
        // delay is undone when the callback runs.
        Timer.Register(PromptFadeTime, () =>
        {
            ShowPrompt(false);
            Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.HideGravityWarning);
        });
    }

    public void SetLevelProgress(float progress)
    {
        // Kept so the restart window's setters can read the last progress after the level has
        // ended.
        m_Progress = progress;
        m_LevelProgress.value = progress;
    }

    public void ShowAdText(string text)
    {
        m_AdText.text = text;
        m_AdText.gameObject.SetActive(true);
    }

    public void SetRestartUIProgress()
    {
        // The cast truncates: a progress of 0.456 shows 45, and a full level shows 100.
        m_Restart.SetLevelProgress((int)(m_Progress * 100));
    }

    public void SetRestartUISlider()
    {
        m_Restart.SetLevelSlider(m_Progress);
    }

    public void SetRestartUILevel(int level, int maxLevel)
    {
        m_Restart.SetCurrentLevel(level, maxLevel);
    }

    /// <summary>
    /// The success window shows the level's rewards when it opens.
    /// </summary>
    public void SetSuccessBounce(GameLevel level)
    {
        m_SuccessLevel = level;
        // If the window is already showing, its values are filled now. Otherwise OpenUIWindow
        // fills them when UISuccess opens.
        if (m_Success.gameObject.activeSelf)
        {
            ShowSuccessBounce();
        }
    }

    private void ShowSuccessBounce()
    {
        // If the success window opens before any SetSuccessBounce call, its values stay as they
        // were.
        if (m_SuccessLevel == null)
        {
            return;
        }
        m_Success.SetGetInfoValue(m_SuccessLevel.GetValue);
        m_Success.SetBounceValue(m_SuccessLevel.GetBounce);
        m_Success.SetBounceType((LevelBounceType)m_SuccessLevel.BounceType);
        m_Success.SetCurrentLevel(m_SuccessLevel.Id, Singleton<UserPeresistData>.Instance.GetUserResource().MaxLevel, true);
    }

    public void UpSpeedCoolDown(float progress)
    {
        m_SkillCoolDown.value = progress;
    }
}
