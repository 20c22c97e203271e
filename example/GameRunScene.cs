// The GameRun scene and the ship and enemy prefabs it loads.
using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Asset paths are built from enum member names, so renaming a ShipTypeEnum or EnemyNanmeType
/// member changes the path its prefab loads under.
/// </summary>
public static class GameRunScene
{
    public static void Register()
    {
        Engine.RegisterScene("GameRun", Build);
        foreach (ShipTypeEnum ship in Enum.GetValues(typeof(ShipTypeEnum)))
        {
            // Name is declared inside the loop, so each builder keeps its own ship name.
            string name = ship.ToString();
            Engine.RegisterAsset("Role/Ship/" + name, () => Ship(name));
        }
        foreach (EnemyNanmeType enemy in Enum.GetValues(typeof(EnemyNanmeType)))
        {
            string name = enemy.ToString();
            Engine.RegisterAsset(EnemyFolder(name) + name, () => Enemy(name));
        }
    }

    /// <summary>
    /// A name that matches none of the prefixes goes under "Role/Star/".
    /// </summary>
    private static string EnemyFolder(string name)
    {
        if (name.StartsWith("SpaceTrash")) return "Role/SpaceTrash/";
        if (name.StartsWith("Meteorolite")) return "Role/Meteorelite/";
        if (name.StartsWith("StaticMeteorolite")) return "Role/StaticMeteorolite/";
        return "Role/Star/";
    }

    /// <summary>The player's ship, tagged Player, inside the borders of a 10.8 × 19.2 unit view.</summary>
    private static GameObject Ship(string name)
    {
        // The ship starts at (0, -5), in the lower half of the view.
        GameObject ship = Obj(name, null, 0, -5);
        ship.tag = GameTags.Player;
        Add<SpriteRenderer>(ship).sprite = new Sprite { name = name + "Sprite" };
        Add<Rigidbody2D>(ship);
        Add<CircleCollider2D>(ship).radius = 0.4f;
        Add<PlayerMoveAction>(ship);
        Add<PlayerCollideAction>(ship);
        PlayerActBehaviour act = Add<PlayerActBehaviour>(ship);
        // Half the view is 5.4 × 9.6 units, so these borders keep the ship 0.6 units in from the
        // sides and 1.1 units from the top and bottom.
        Set(act, "m_UpBorder", 8.5f);
        Set(act, "m_BottomBorder", -8.5f);
        Set(act, "m_LeftBorder", -4.8f);
        Set(act, "m_RightBorder", 4.8f);
        Add<Animator>(Obj("Anim", ship));
        Add<SpriteRenderer>(Obj("FireAnim", ship, 0, -0.8f));
        Add<SpriteRenderer>(Obj("Window", ship));
        return ship;
    }

    /// <summary>An enemy: its gravity circle on the root, its body collider tagged Enemy on a child.</summary>
    private static GameObject Enemy(string name)
    {
        GameObject enemy = Obj(name);
        Add<SpriteRenderer>(enemy).sprite = new Sprite { name = name };
        Add<Rigidbody2D>(enemy);
        // This root collider keeps its default radius; only the Body child's collider is set to
        // 0.5 and tagged Enemy.
        Add<CircleCollider2D>(enemy);
        Add<NomalStarMoveAction>(enemy);
        // BlackHole gets its own gravity and behaviour; StaticMeteorolite names get
        // StaticObjBehaviour; every other enemy gets the NomalStar pair.
        if (name == "BlackHole")
        {
            Add<BlackHoleGravityAction>(enemy);
            Add<BlackHoleActBehaviour>(enemy);
        }
        else
        {
            Add<NomalStarGravityAction>(enemy);
            if (name.StartsWith("StaticMeteorolite")) Add<StaticObjBehaviour>(enemy);
            else Add<NomalStarActBehaviour>(enemy);
        }
        GameObject body = Obj("Body", enemy);
        body.tag = GameTags.Enemy;
        Add<CircleCollider2D>(body).radius = 0.5f;
        Add<SpriteRenderer>(Obj("Gravity", enemy));
        return enemy;
    }

    private static void Build()
    {
        Camera();
        Add<SpriteRenderer>(Obj("Background"));
        // UIGameRunCtrl finds these children by name ("RunLevelBar", "LevelProgress", "Prompt",
        // "AdText", "SkillBut", "SkillCoolDown"), so renaming one here breaks that lookup.
        GameObject canvas = Canvas(UIWindowName.GameRunCanvas);

        GameStartScene.LevelBar("RunLevelBar", canvas, LevelBarItemType.GameRunItem);
        Sld("LevelProgress", canvas);
        Txt("Prompt", canvas, "Touch and drag to steer");
        // AdText is built with false; UIGameRunCtrl.ShowAdText sets it active when it fills the
        // text.
        Obj("AdText", canvas, false).AddComponent<Text>();
        Btn("SkillBut", canvas);
        Sld("SkillCoolDown", canvas);

        // The revive window is registered as UIGameOver, which is the type
        // UIGameRunCtrl.CloseWindowMethod checks for.
        GameObject relife = Window<UIRelife>(WindowUIType.UIGameOver, canvas);
        Btn("CloseBut", relife);
        Btn("RelifeBut", relife);
        Txt("TimeValue", relife);

        GameObject restart = Window<UIRestart>(WindowUIType.UIReStart, canvas);
        Btn("RestartBut", restart);
        Btn("RetGameStart", restart);
        Sld("LevelSlider", restart);
        Txt("Value", Obj("CompleteProgress", restart));
        GameStartScene.LevelBar("LevelBar", restart, LevelBarItemType.GameRunItem);
        Txt("HpSubText", restart);

        GameObject success = Window<UISuccess>(WindowUIType.UISuccess, canvas);
        GameStartScene.LevelBar("LevelBar", success, LevelBarItemType.GameSuccessItem);
        Txt("Value", Obj("GetInfo", success));
        Button bounce = ValueBtn("BounceBut", success);
        Img("Unit", bounce.gameObject);
        Btn("DoubleBut", success);

        GameObject launch = Window<UILaunch>(WindowUIType.UILaunch, canvas);
        launch.AddComponent<Image>();
        Btn("SuspendGameBut", launch);
        Image target = Img("MaskTarget", launch);
        target.rectTransform.sizeDelta = new Vector2(200, 200);
        // UIGameRunCtrl.GetMaskTarget returns this image's transform.
        launch.GetComponent<UILaunch>().Target = target;

        GameObject ctrls = Obj("GameRunCtrls");
        Add<UIGameRunCtrl>(Obj("UICtrl", ctrls));
        Add<PlayerCtrl>(Obj("PlayerCtrl", ctrls));
        Add<LevelDataCtrl>(Obj("LevelDataCtrl", ctrls));
        GameObject env = Obj("EnvCtrl", ctrls);
        Add<SpawnEnemyAction>(env);
        Add<EnvSpawnBehaviour>(env);
        Add<GameRunEnvCtrl>(env);
        // The spawn points lie past the view's half-size of 5.4 × 9.6, so enemies enter from off
        // screen.
        Obj("SpawnUpPos", env, 0, 10);
        Obj("SpawnDownPos", env, 0, -10);
        Obj("SpawnLeftPos", env, -6.5f, 4);
        Obj("SpawnRightPos", env, 6.5f, 4);
        Add<SkillCtrl>(Obj("SkillCtrl", ctrls));
        Add<GameRunMgr>(Obj("GameRunMgr"));
    }
}
