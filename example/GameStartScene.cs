// The GameStart scene and the prefabs and placeholder art it loads.
using UI.Pagination;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class GameStartScene
{
    /// <summary>
    /// Each asset is built again from its builder on every load, under its Resources path.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("GameStart", Build);
        // Both page items share one builder and differ only in their object name.
        Engine.RegisterAsset("UIOther/PageItem", () => PageItem("PageItem"));
        Engine.RegisterAsset("UIOther/AdjustPageItem", () => PageItem("AdjustPageItem"));
        Engine.RegisterAsset("UIOther/ShipItem", ShipItem);
        foreach (string sprite in new[] { "PlayerSprite/RocketSprite", "PlayerSprite/EagleSprite", "PlayerSprite/HuntSkySprite",
            "UIOther/SettingEnableBut", "UIOther/SettingDisableBut", "UIOther/Mineral", "UIOther/GemStone" })
        {
            SpriteAsset(sprite);
        }
        foreach (string clip in new[] { "LoginBgSound", "GameBgSound", "ButEffect1" })
        {
            AudioAsset(clip);
        }
    }

    private static GameObject PageItem(string name)
    {
        GameObject item = Obj(name);
        Add<Page>(item);
        Add<UIPageItem>(item);
        Txt("Text", item);
        Obj("Content", item);
        return item;
    }

    private static GameObject ShipItem()
    {
        GameObject item = Obj("ShipItem");
        Add<Page>(item);
        Add<UIShipItem>(item);
        Img("ShipImage", item);
        return item;
    }

    /// <summary>A level bar: UILevelBar with its paging control and title.</summary>
    public static GameObject LevelBar(string name, GameObject parent, LevelBarItemType type)
    {
        GameObject bar = Obj(name, parent);
        Add<PagedRect>(bar);
        Add<PagedRect_ScrollRect>(bar);
        Add<UILevelBar>(bar).PageItemType = type;
        Txt("LevelTitle", bar);
        return bar;
    }

    private static void Build()
    {
        Camera();
        // UIGameStartCtrl looks up HeadBar, LevelBar, ShipImage and the ship house by these names,
        // so a renamed child is no longer found.
        GameObject canvas = Canvas(UIWindowName.GameStartCanvas);

        GameObject headBar = Obj("HeadBar", canvas);
        Add<UIHeadBar>(headBar);
        ValueBtn("Mineral", headBar);
        ValueBtn("Power", headBar);
        ValueBtn("GemStone", headBar);
        Btn("Setting", headBar);

        GameObject levelBar = LevelBar("LevelBar", canvas, LevelBarItemType.GameStartItem);
        // Only the start screen's level bar wraps around from the last level to the first.
        levelBar.GetComponent<PagedRect>().LoopSeamlessly = true;
        // The arrows are children of the level bar, not of the canvas.
        Btn("NextLevelIcon", levelBar);
        Btn("PreviousLevelIcon", levelBar);

        Img("ShipImage", canvas);
        Btn("StartBut", canvas);
        Btn("ShipHouseBut", canvas);
        Btn("SignBut", canvas);
        Btn("LevelSelectBut", canvas);

        GameObject exchange = Window<UIMineralExchange>(WindowUIType.UIMineralExchange, canvas);
        Btn("CloseBut", exchange);
        Btn("AddBut", exchange);
        Btn("SubBut", exchange);
        // The exchange counts start at "0".
        Txt("MineralValueText", exchange, "0");
        Txt("GemValueText", exchange, "0");
        Btn("ExchangeBut", exchange);

        GameObject setting = Window<UISetting>(WindowUIType.UISetting, canvas);
        Btn("CloseBut", setting);
        Btn("ShackBut", setting);
        Img("ShackCheck1", setting);
        Img("ShackCheck2", setting);
        Btn("AudioBut", setting);
        Img("AudioCheck1", setting);
        Img("AudioCheck2", setting);

        GameObject shipHouse = Window<UIShipHouse>(WindowUIType.UIShipHouse, canvas);
        Btn("CloseBut", shipHouse);
        // The ship house tab starts selected; the achievement tab starts off.
        Add<Toggle>(Obj("ShipHouseToggle", shipHouse)).isOn = true;
        Add<Toggle>(Obj("AchievementToggle", shipHouse));
        GameObject content = Obj("ShipHouseContent", shipHouse);
        GameObject scroll = Obj("ShipTypeScroll", content);
        Add<ShipTypeScoll>(scroll);
        Add<PagedRect_ScrollRect>(scroll);
        Txt("Depict", Obj("ShipDepict", content));
        Txt("UpSpeedText", content);
        Sld("UpSlider", content);
        GameObject shipUp = Obj("ShipUp", content);
        Btn("UpAddBut", shipUp);
        Txt("UpText", shipUp);
        Btn("BuyShipBut", content);
        Txt("BuyShipText", content, "Build this ship");
        Btn("ConfirmBut", content);
        Btn("PriviousShipBut", content);
        Btn("NextShipBut", content);
        Obj("AchievementContent", shipHouse);

        Btn("CloseBut", Window<UISign>(WindowUIType.UISign, canvas));
        Window<UILevelSelect>(WindowUIType.UILevelSelect, canvas);

        GameObject ctrls = Obj("GameStartCtrls");
        Add<UIGameStartCtrl>(Obj("UICtrl", ctrls));
        Add<StartDataCtrl>(Obj("StartDataCtrl", ctrls));
        Add<GameStartMgr>(Obj("GameStartMgr"));
    }
}
