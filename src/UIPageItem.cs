using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 滚动页item
/// </summary>
public class UIPageItem : UIBase {

    private Text m_PageText;

    private GameObject m_Content;


    /// <summary>
    /// 销毁滚动页时
    /// </summary>
    protected override void DestroySelf() {
    }



    protected override void GetMemberReference() {
        m_PageText = BaseOption.FindChild<Text>(gameObject, "Text");

        m_Content = BaseOption.FindChild(gameObject, "Content");
    }


    protected override void OnInit() {
    }

    /// <summary>
    /// 设置当前关卡
    /// </summary>
    /// <param name="level"></param>
    public void SetCurrentLevel(int level) {
        // Stored as text; UILevelBar parses it back to int.
        m_PageText.text = level.ToString();
    }

    /// <summary>
    /// 获取当前关卡
    /// </summary>
    /// <returns></returns>
    public string GetCurrentLevel() {
        return m_PageText.text;
    }

    /// <summary>
    /// 设置字体大小
    /// </summary>
    /// <param name="size"></param>
    public void SetFontSize(int size) {
        m_PageText.fontSize = size;
    }


    /// <summary>
    /// 设置item显示
    /// </summary>
    /// <param name="enable"></param>
    public void SetVisible(bool enable) {

        m_PageText.gameObject.SetActive(enable);
        m_Content.gameObject.SetActive(enable);

    }


}
