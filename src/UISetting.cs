/*
 * Settings window with two toggles, shack and audio, each shown as a pair of check images. A click
 * flips the toggle's flag and swaps the two loaded sprites between its images. The image given the
 * enable sprite is sized 88 by 40 and the other 73 by 39, and the first is moved last among its
 * siblings so Unity draws it on top. Only the audio toggle reports its new state, through a
 * CloseAudio event; the close button dispatches a close event for this window.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面
/// </summary>
public class UISetting : UIWindowBase {

    private Button m_CloseBut;

    private Button m_ShackBut;
    private Button m_AudioBut;

    private Image m_ShackCheck1;
    private Image m_ShackCheck2;
    private Image m_AudioCheck1;
    private Image m_AudioCheck2;

    /// <summary>
    /// Both flags start false and are not loaded from anywhere, so the first click on either toggle
    /// sets it true.
    /// </summary>
    private bool m_DisableShack;
    private bool m_DisableAudio;
    

    private Sprite m_EnableSprite;
    private Sprite m_DisableSprite;

    protected override void OnInit() {
        // Both sprites are loaded once here and reused by every toggle click.
        m_EnableSprite = Singleton<ResourcesMgr>.Instance.LoadSprite(ResourcesMgr.ResourceType.UIOther, "SettingEnableBut", false);
        m_DisableSprite = Singleton<ResourcesMgr>.Instance.LoadSprite(ResourcesMgr.ResourceType.UIOther, "SettingDisableBut", false);
    }


    protected override void GetMemberReference() {

        // 关闭界面
        m_CloseBut = BaseOption.FindChild<Button>(gameObject, "CloseBut");
        m_CloseBut.onClick.AddListener(()=> {
            CloseWindowClick();
        });

        // 震动按钮
        m_ShackBut = BaseOption.FindChild<Button>(gameObject, "ShackBut");
        m_ShackBut.onClick.AddListener(() => {
            ShackButClick();
        });

        m_ShackCheck1 = BaseOption.FindChild<Image>(gameObject, "ShackCheck1");
        m_ShackCheck2 = BaseOption.FindChild<Image>(gameObject, "ShackCheck2");

        // 音乐按钮
        m_AudioBut = BaseOption.FindChild<Button>(gameObject, "AudioBut");
        m_AudioBut.onClick.AddListener(()=> {
            AudioButClick();
        });

        m_AudioCheck1 = BaseOption.FindChild<Image>(gameObject, "AudioCheck1");
        m_AudioCheck2 = BaseOption.FindChild<Image>(gameObject, "AudioCheck2");

    }


    protected override void DestroySelf() { }




    /// <summary>
    /// 关闭界面
    /// </summary>
    private void CloseWindowClick() {

        Debug.Log("Close");

        // 通知场景编辑关闭UI
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.CloseWindowUI, WindowUIType.UISetting);
    }

    /// <summary>
    /// 震动按钮点击
    /// </summary>
    private void ShackButClick() {


        m_DisableShack = !m_DisableShack;

        // When the flag becomes true, ShackCheck1 takes the enable sprite and the larger size;
        // when it becomes false, ShackCheck2 does.
        if (m_DisableShack == true) {

            m_ShackCheck1.sprite = m_EnableSprite;
            m_ShackCheck2.sprite = m_DisableSprite;
            m_ShackCheck1.GetComponent<RectTransform>().sizeDelta = new Vector2(88, 40);
            m_ShackCheck2.GetComponent<RectTransform>().sizeDelta = new Vector2(73, 39);
            m_ShackCheck1.transform.SetAsLastSibling();


        } else {

            m_ShackCheck1.sprite = m_DisableSprite;
            m_ShackCheck2.sprite = m_EnableSprite;
            m_ShackCheck1.GetComponent<RectTransform>().sizeDelta = new Vector2(73, 39);
            m_ShackCheck2.GetComponent<RectTransform>().sizeDelta = new Vector2(88, 40);

            m_ShackCheck2.transform.SetAsLastSibling();

        }

    }

    /// <summary>
    /// 音效按钮点击
    /// </summary>
    void AudioButClick() {

        m_DisableAudio = !m_DisableAudio;

        if (m_DisableAudio == true) {

            m_AudioCheck1.sprite = m_EnableSprite;
            m_AudioCheck2.sprite = m_DisableSprite;
            m_AudioCheck1.GetComponent<RectTransform>().sizeDelta = new Vector2(88, 40);
            m_AudioCheck2.GetComponent<RectTransform>().sizeDelta = new Vector2(73, 39);

            m_AudioCheck1.transform.SetAsLastSibling();


        } else {

            m_AudioCheck1.sprite = m_DisableSprite;
            m_AudioCheck2.sprite = m_EnableSprite;
            m_AudioCheck1.GetComponent<RectTransform>().sizeDelta = new Vector2(73, 39);
            m_AudioCheck2.GetComponent<RectTransform>().sizeDelta = new Vector2(88, 40);

            m_AudioCheck2.transform.SetAsLastSibling();

        }

        // Sent after the images change; the payload is the new m_DisableAudio value, true after
        // the first click.
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.CloseAudio, m_DisableAudio);


    }




}
