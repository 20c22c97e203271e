/*
 * Holds one ship entry: SetShipImg stores the ShipEntity and loads the sprite named by its
 * ShipSprite into the ShipImage child, and GetShipData returns the stored entity, which is null
 * until SetShipImg runs.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 舰船item
/// </summary>
public class UIShipItem : UIBase {

    private Image m_ShipImg;

    private ShipEntity m_ShipData;

    /// <summary>
    /// 销毁时
    /// </summary>
    protected override void DestroySelf() {
    }



    protected override void GetMemberReference() {
        m_ShipImg = BaseOption.FindChild<Image>(gameObject, "ShipImage");
    }


    protected override void OnInit() {
    }

    /// <summary>
    /// 设置舰船图片
    /// </summary>
    /// <param name="shipData"></param>
    public void SetShipImg(ShipEntity shipData) {

        m_ShipData = shipData;
        m_ShipImg.sprite = Singleton<ResourcesMgr>.Instance.LoadSprite(ResourcesMgr.ResourceType.PlayerSprite, shipData.ShipSprite, true);
    }

    public ShipEntity GetShipData() {
        return m_ShipData;
    }


}
