/*
 * Revive window with a countdown. OnUpdate counts m_RestartTime down from 4 and shows its whole
 * part; when it reaches 1, it dispatches ReStart once, unless the countdown is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRelife : UIWindowBase
{
    private Button m_CloseBut;

    private Button m_RelifeBut;

    private float m_RestartTime;

    private Text m_CurTimeValue;

    private bool m_IsGameOver;

    private bool m_SuspendTime;

    protected override void OnInit()
    {
        m_RestartTime = 4;
    }

    protected override void GetMemberReference()
    {
        m_CloseBut = BaseOption.FindChild<Button>(this.gameObject, "CloseBut");
        m_CloseBut.onClick.AddListener(() => { CloseWindowClick(); });

        m_RelifeBut = BaseOption.FindChild<Button>(this.gameObject, "RelifeBut");
        m_RelifeBut.onClick.AddListener(() => { RelifeButClick(); });

        m_CurTimeValue = BaseOption.FindChild<Text>(this.gameObject, "TimeValue");
    }

    protected override void DestroySelf()
    {

    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (m_RestartTime > 1 && !m_IsGameOver && !m_SuspendTime)
        {
            m_RestartTime -= Time.deltaTime;
            // The cast truncates, so the label reads 3 from just below 4, then 2, then 1 from 2
            // down to just above 1, about three seconds in all.
            m_CurTimeValue.text = ((int)m_RestartTime).ToString();
        }
        else if(!m_IsGameOver && !m_SuspendTime)
        {
            // The flag stops ReStart from being sent again on later frames; SuspendTime(true)
            // pauses both the countdown and this branch.
            m_IsGameOver = true;
            m_RestartTime = 1;
            Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.ReStart);
        }
    }

    void OnEnable()
    {
        // The countdown restarts each time the window is shown; m_SuspendTime is not reset here.
        m_RestartTime = 4;
        m_IsGameOver = false;
    }

    void CloseWindowClick()
    {
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.CloseWindowUI, WindowUIType.UIGameOver);
    }

    void RelifeButClick()
    {
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.Relife);
    }

    public void SuspendTime(bool enable)
    {
        m_SuspendTime = enable;
    }
}
