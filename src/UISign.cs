/*
 * A small window whose only behaviour is its close button, which logs and then asks the event
 * system to close UISign.
 */
using UnityEngine;
using UnityEngine.UI;


public class UISign :UIWindowBase {

    private Button m_CloseBut;

    protected override void OnInit()
    {
        
    }

    protected override void GetMemberReference()
    {
        m_CloseBut = BaseOption.FindChild<Button>(gameObject,"CloseBut");
        m_CloseBut.onClick.AddListener(() => {
            CloseWindowClick();
        });
    }

    protected override void DestroySelf()
    {
        
    }

    /// <summary>
    /// Closing is dispatched as an event rather than done locally.
    /// </summary>
    private void CloseWindowClick() {
        Debug.Log("Close");
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.CloseWindowUI, WindowUIType.UISign);
        
    }
}
