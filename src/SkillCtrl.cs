using UnityEngine;

/// <summary>
/// The speed-boost skill: it lasts UpSpeedDuration seconds and cools down for UpSpeedCoolDownTime
/// seconds from its launch, sending its progress each frame.
/// </summary>
public class SkillCtrl : AbstractBehaviour
{
    private const float UpSpeedDuration = 3f;

    private const float UpSpeedCoolDownTime = 10f;

    private bool m_CoolDowning;

    private bool m_SkillActive;

    private float m_Timer;

    protected override void GetMemberReference()
    {
    }

    protected override void OnInit()
    {
    }

    protected override void OnUpdate()
    {
        if (!m_CoolDowning)
        {
            return;
        }
        m_Timer += Time.deltaTime;
        if (m_SkillActive && m_Timer >= UpSpeedDuration)
        {
            m_SkillActive = false;
            Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SkillDurationOver);
        }
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SkillCoolDowning, Mathf.Clamp01(m_Timer / UpSpeedCoolDownTime));
        if (m_Timer >= UpSpeedCoolDownTime)
        {
            m_CoolDowning = false;
            Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SkillCoolDownOver);
        }
    }

    /// <summary>
    /// Starts the skill; false while it cools down.
    /// </summary>
    public bool UpSpeedCoolDown()
    {
        if (m_CoolDowning)
        {
            return false;
        }
        m_CoolDowning = true;
        m_SkillActive = true;
        m_Timer = 0;
        return true;
    }
}
