/*
 * Exercises the role behaviours (attack, hurt, search, joystick move) together with the scene
 * table, a type helper and the debug log. Components are placed on fresh GameObjects and the
 * engine is stepped at 60 Hz. Results are read through delegate counters and lists, which are
 * attached before the first Frames call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class RoleActionTests : GameTest
{
    private const float Dt = 1f / 60f;

    /// <summary>
    /// The position is set before AddComponent, so the component finds it in place from the first
    /// frame.
    /// </summary>
    private static T Place<T>(string name, Vector3 position) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step(Dt);
    }

    [Fact]
    public void AttackLocksATargetInRangeAndAttacksEveryCoolDownUntilStopped()
    {
        RoleAttackAction attack = Place<RoleAttackAction>("Player", Vector3.zero);
        GameObject enemy = new GameObject("Enemy");
        enemy.transform.position = new Vector3(0, 2, 0);
        // As the tests bear out, 0.5 is the time between attacks and 2 is the lock distance: an
        // enemy at 2 locks and one at 2.1 does not.
        attack.SetMemberAttackInfo(0.5f, 2f, 10f);
        int starts = 0, coolDowns = 0;
        List<Vector3> dirs = new List<Vector3>();
        attack.StartAttackDelegate = () => starts++;
        attack.CoolDownAttackDelegate = () => coolDowns++;
        attack.RotateToAttackDelegate = dirs.Add;
        Frames(1);

        Assert.True(attack.CheckIfLockEnemy(enemy));
        Assert.Same(enemy, attack.GetLockEnemyObj);
        attack.StartAttack();
        Frames(1);
        Assert.Equal((1, 0), (starts, coolDowns));
        // The enemy at (0, 2, 0) seen from the origin gives the unit direction (0, 1, 0).
        Assert.Equal(new Vector3(0, 1, 0), dirs[0]);

        int gap = 0;
        // Frames are counted up to the second attack, capped at 120 (2 s) so that a missing attack
        // fails the assert instead of looping forever.
        while (starts == 1 && gap < 120) { Frames(1); gap++; }
        Assert.Equal(2, starts);
        // For example, 30 frames give 0.5 s, which lies inside [0.4, 0.5 + Dt].
        Assert.InRange(gap * Dt, 0.5f - 0.1f, 0.5f + Dt);
        // The cool-down delegate runs on every waiting frame except the one on which the next
        // attack starts, giving gap − 1 calls.
        Assert.Equal(gap - 1, coolDowns);
        // A direction is added on every attacking frame: one on the first frame plus one on each
        // of the gap frames after it.
        Assert.Equal(gap + 1, dirs.Count);

        attack.StopAttack();
        Frames(60);
        // After StopAttack, 60 more frames change none of the counts.
        Assert.Equal((2, gap - 1, gap + 1), (starts, coolDowns, dirs.Count));

        // With the lock cancelled there is nothing to turn toward, and no error.
        attack.StartAttack();
        attack.CancelLockEnemy();
        Frames(2);
        Assert.Equal(gap + 1, dirs.Count);
    }

    [Fact]
    public void AttackRefusesALockBeyondTheAttackDistance()
    {
        RoleAttackAction attack = Place<RoleAttackAction>("Player", Vector3.zero);
        attack.SetMemberAttackInfo(1f, 2f, 10f);
        GameObject near = new GameObject("Near");
        near.transform.position = new Vector3(2, 0, 0);
        GameObject far = new GameObject("Far");
        // 2.1 is just past the distance of 2. Near, at exactly 2, passes, so the bound includes 2.
        far.transform.position = new Vector3(2.1f, 0, 0);
        Frames(1);

        Assert.True(attack.CheckIfLockEnemy(near));
        Assert.False(attack.CheckIfLockEnemy(far));
        // The refused lock leaves the earlier target in place.
        Assert.Same(near, attack.GetLockEnemyObj);
    }

    [Fact]
    public void HurtCallsHurtWhileHpStaysAboveZeroAndDeadWhenItDoesNot()
    {
        RoleHurtAction hurt = Place<RoleHurtAction>("Player", Vector3.zero);
        int hurts = 0, deaths = 0;
        hurt.HurtDelegate = () => hurts++;
        hurt.DeadDelegate = () => deaths++;
        hurt.SetMemberRoleInfo(10f, 0f);
        Frames(1);

        // With 10 hp and no defence, 4 leaves 6 and the next 6 leaves 0, which counts as a death
        // and not a hurt.
        hurt.Hurt(4f);
        Assert.Equal((1, 0), (hurts, deaths));
        hurt.Hurt(6f);
        Assert.Equal((1, 1), (hurts, deaths));

        // A defence of 2 takes 2 off each hit: 4 and 8 leave 2 of 10.
        hurt.SetMemberRoleInfo(10f, 2f);
        // hurts moves from 1 to 3 with no new death, so SetMemberRoleInfo restored the hp to 10.
        hurt.Hurt(4f);
        hurt.Hurt(8f);
        Assert.Equal((3, 1), (hurts, deaths));
    }

    [Fact]
    public void SearchReportsLostAndFoundTargetAndPicksAPointOnTheAttackCircle()
    {
        RoleSearchAction search = Place<RoleSearchAction>("Enemy", Vector3.zero);
        GameObject target = new GameObject("Player");
        target.transform.position = new Vector3(5, 0, 0);
        GameObject testPos = new GameObject("TestPos");
        testPos.transform.position = new Vector3(0, 4, 0);
        int found = 0, lost = 0;
        search.GetTargetDelegate = () => found++;
        search.LostTargetDelegate = () => lost++;
        // The tests show 3 acting as the search range and 1.5 as the radius of the attack circle
        // around the target.
        search.SetMemberSearchInfo(target.transform, 3f, 1.5f);
        Frames(1);
        Assert.Equal((0, 0), (found, lost));

        search.StartSearch();
        Frames(2);
        // At distance 5, beyond 3, loss is reported on each of the 2 frames.
        Assert.Equal((0, 2), (found, lost));
        target.transform.position = new Vector3(2, 1, 1);
        Frames(2);
        // At (2, 1, 1) the distance is √6 ≈ 2.45, within 3, and found is counted once over the two
        // frames.
        Assert.Equal((1, 2), (found, lost));

        Vector3 point = search.GetToEnemyPoint();
        Assert.Equal(1f, point.y, 4);
        // The point lies at the target's height on a horizontal circle of radius 1.5 around the
        // target's x and z.
        Assert.Equal(1.5f, (float)Math.Sqrt((point.x - 2) * (point.x - 2) + (point.z - 1) * (point.z - 1)), 4);
        // The TestPos marker is moved to the point's x and z but keeps its own y of 4.
        Assert.Equal(new Vector3(point.x, 4, point.z), testPos.transform.position);

        // A scene without the marker still gets its point.
        UnityEngine.Object.Destroy(testPos);
        Frames(1);
        Assert.Equal(1f, search.GetToEnemyPoint().y, 4);
    }

    [Fact]
    public void JoyStickMovesTheObjectByTheDirection()
    {
        TestEasyTouch touch = Place<TestEasyTouch>("Ship", new Vector3(1, 2, 3));
        Frames(1);
        touch.JoyStickControlMove(new Vector2(1f, -0.5f));
        Frames(1);
        // Direction (1, −0.5) moves the ship by (0.1, −0.05) in one frame, a tenth of the vector.
        Assert.Equal(new Vector3(1.1f, 1.95f, 3), touch.transform.position);
    }

    [Fact]
    public void SceneTableTypeCheckAndDebugLogWork()
    {
        GameSceneModel scenes = new GameSceneModel();
        Assert.Equal(2, scenes.GetList().Count);
        Assert.Equal(("GameStart", "0"), (scenes.Get(1).SceneName, scenes.Get(1).SceneNpcID));
        Assert.Equal(("GameRun", "0"), (scenes.Get(2).SceneName, scenes.Get(2).SceneNpcID));

        Assert.True(typeof(RoleHurtAction).IsSameOrSubclassOf(typeof(RoleHurtAction)));
        Assert.True(typeof(RoleHurtAction).IsSameOrSubclassOf(typeof(MonoBehaviour)));
        // The check is one-way: a base type is not the same as, or a subclass of, its subclass.
        Assert.False(typeof(MonoBehaviour).IsSameOrSubclassOf(typeof(RoleHurtAction)));

        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is redirected to capture the log and restored in finally, so later tests
        // write to the real console.
        Console.SetOut(log);
        try
        {
            AppDebug.Log("hello 玩家");
            AppDebug.LogError("broken");
        }
        finally
        {
            Console.SetOut(old);
        }
        // LogError prefixes its message with "Error: ", while Log writes the text as given, each
        // followed by a newline.
        Assert.Equal("hello 玩家" + Environment.NewLine + "Error: broken" + Environment.NewLine, log.ToString());
    }
}
