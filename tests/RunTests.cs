using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Look-ups and player moves shared by the run tests.</summary>
public abstract class PlayTest : GameTest
{
    protected static GameObject Ship { get { return GameObject.FindWithTag(GameTags.Player); } }

    protected static Vector3 ShipPos { get { return Ship.transform.position; } }

    protected static AbstractStarActBehaviour[] Enemies { get { return UnityEngine.Object.FindObjectsOfType<AbstractStarActBehaviour>(); } }

    /// <summary>The game-over look: the ship's sprite is off.</summary>
    protected static bool Over { get { return !Ship.GetComponent<SpriteRenderer>().enabled; } }

    protected static bool Active(string name) { return GameObject.Find(name) != null; }

    protected static float Value(string slider) { return GameObject.Find(slider).GetComponent<Slider>().value; }

    protected static bool Warning(Component enemy) { return enemy.transform.Find("Gravity").gameObject.activeSelf; }

    protected static void StartLevel(int level)
    {
        Restart(true);
        User.CurrentLevel = level;
        User.MaxLevel = level;
        Run("click StartBut");
        Run("click SuspendGameBut");
    }

    protected static void Drag(string command, float x, float y)
    {
        Run(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", command, x, y));
    }

    /// <summary>Touches the ship and drags it to (x, y), holding on for the second it takes to get there.</summary>
    protected static void Park(float x, float y)
    {
        Drag("touch", ShipPos.x, ShipPos.y);
        Drag("drag", x, y);
        Run("wait 1");
    }

    /// <summary>Runs frames until done holds; false if it still does not after that many seconds.</summary>
    protected static bool Until(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) Host.Step(1);
        return done();
    }

    protected static AbstractStarActBehaviour Spawned(string name)
    {
        Assert.True(Until(() => Enemies.Any(e => e.name.StartsWith(name)), 30), name + " never came");
        return Enemies.First(e => e.name.StartsWith(name));
    }

    /// <summary>Puts an enemy on the ship and runs a frame.</summary>
    protected static void Hit()
    {
        Enemies[0].transform.position = ShipPos;
        Host.Step(1);
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + ", was " + actual);
    }
}

/// <summary>Play a level.</summary>
public class RunTests : PlayTest
{
    [Fact]
    public void StartShowsLevelMusicProgressAndPrompt()
    {
        StartLevel(1);
        string show = Host.Show();
        Assert.Contains("Page RunLevelBar: 1 (1)", show);
        Assert.Contains("Music: GameBgSound", show);
        Run("wait 2.5");
        Assert.InRange(Value("LevelProgress"), 2.45f / 20, 2.55f / 20);
        AbstractStarActBehaviour first = Assert.Single(Enemies);
        Assert.True(Active("Prompt"));
        Assert.True(Warning(first));
        Run("wait 0.6");
        Assert.False(Active("Prompt"));
        Assert.False(Warning(first));

        StartLevel(2);
        Assert.Contains("Page RunLevelBar: 1 (2)", Host.Show());
        Assert.False(Active("Prompt"));
        Assert.False(Warning(Spawned("Space")));
        Assert.InRange(Value("LevelProgress"), (Time.time - 0.05f) / 25, Time.time / 25);
    }

    [Fact]
    public void DragMovesShipAtItsSpeedInsideBorders()
    {
        Restart(true);
        // The Rocket owned at speed 10 closes 10 / 50 of the gap to its target each frame.
        User.OwnShips = "{\"1\":10}";
        Run("click StartBut");
        Run("click SuspendGameBut");
        Run("touch 0 -5");
        Run("drag 2 -3");
        Near(new Vector3(0.4f, -4.6f, 0), ShipPos);
        Run("wait 0.5");
        Near(new Vector3(2, -3, 0), ShipPos);
        Run("release");
        Run("touch 0 0");
        Run("drag -1 0");
        Run("wait 0.5");
        Near(new Vector3(1, -3, 0), ShipPos);
        Run("drag 9 0");
        Assert.False(Until(() => ShipPos.x > 4.8f, 1.5f));
        Near(new Vector3(4.8f, -3, 0), ShipPos);
        Assert.False(Over);
    }

    [Fact]
    public void EnemiesSpawnMoveSpinAndRecycle()
    {
        StartLevel(5);
        Park(-4.8f, 8.5f);
        float bg = GameObject.Find("Background").transform.position.y, start = Time.time;
        List<EnemyEntity> data = Singleton<LocalDataMgr>.Instance.LoadEnemyData();
        var seen = new HashSet<GameObject>();
        bool spun = false, recycled = false, reused = false;
        Assert.True(Until(() =>
        {
            Dictionary<GameObject, Vector3> pos = Enemies.ToDictionary(e => e.gameObject, e => e.transform.position);
            Dictionary<GameObject, float> rot = Enemies.ToDictionary(e => e.gameObject, e => e.transform.eulerAngles.z);
            Host.Step(1);
            foreach (AbstractStarActBehaviour e in Enemies)
            {
                EnemyEntity d = data.Find(x => x.EnemyName + "(Clone)" == e.name);
                Vector3 p = e.transform.position;
                // Spawned at y 10 at most; recycled on passing y -9 or 9.
                Assert.InRange(p.y, -9.1f, 10f);
                if (!pos.ContainsKey(e.gameObject) || Vector3.Distance(p, pos[e.gameObject]) > 1)
                {
                    // Up (1) is at y 10, Left (3) and Right (4) at x -6.5 and 6.5 around y 4; any side may fall back to Up.
                    bool up = p.y == 10 && Mathf.Abs(p.x) <= 1.5f, side = Mathf.Abs(p.x) == 6.5f && Mathf.Abs(p.y - 4) <= 1.5f;
                    Assert.True(up || side && d.SpawnPos.Contains(p.x < 0 ? "3" : "4"), e.name + " at " + p);
                    reused |= !seen.Add(e.gameObject);
                    continue;
                }
                float dy = p.y - pos[e.gameObject].y, turn = Mathf.Repeat(e.transform.eulerAngles.z - rot[e.gameObject] + 180, 360) - 180;
                Assert.Equal(d.MoveSpeed / 60, Mathf.Abs(dy), 3);
                Assert.True(turn == 0 || e is StaticObjBehaviour && Mathf.Abs(turn + 3) < 0.01f);
                spun |= turn != 0;
            }
            foreach (KeyValuePair<GameObject, Vector3> p in pos.Where(p => !p.Key.activeSelf))
            {
                Assert.True(Mathf.Abs(p.Value.y) > 9, p.Key.name + " left at " + p.Value);
                recycled = true;
            }
            return spun && recycled && reused;
        }, 25));
        // The Rocket's speed 5 times level 5's ScrollSpeed 0.15, in units a second.
        float scrolled = bg - GameObject.Find("Background").transform.position.y;
        Assert.InRange(scrolled, 0.75f * (Time.time - start) - 0.05f, 0.75f * (Time.time - start) + 0.05f);
    }

    [Fact]
    public void StarPullsInsideRadiusAndBlackHoleAcrossScene()
    {
        StartLevel(4);
        Park(-4.8f, 6);
        // NormalStar1 pulls at 2 units a second within 3 units (3.4 with the ship's collider).
        AbstractStarActBehaviour star = Spawned("NormalStar1");
        // As when the pool hands it on from a body without gravity: its own data turns the pull on again.
        AbstractGravity gravity = star.GetComponent<AbstractGravity>();
        gravity.SetGravity(new EnemyEntity());
        gravity.SetGravity(Singleton<LocalDataMgr>.Instance.LoadEnemyData().Find(e => e.Id == 44));
        star.transform.position = ShipPos + new Vector3(2.5f, 0, 0);
        Vector3 from = ShipPos;
        Run("wait 0.5");
        Assert.InRange(ShipPos.x - from.x, 0.8f, 1.1f);
        Assert.Equal(2, Ship.GetComponent<Rigidbody2D>().velocity.magnitude, 2);
        star.transform.position = new Vector3(4, -4, 0);
        Run("wait 1");
        // Out of reach the pull ends and the ship goes back to the finger's target.
        Assert.Equal(Vector2.zero, Ship.GetComponent<Rigidbody2D>().velocity);
        Near(new Vector3(-4.8f, 6, 0), ShipPos, 0.05f);
        // Lifting the finger mid-pull: the star still pulls, and leaving its reach still ends that.
        star.transform.position = ShipPos + new Vector3(2.5f, 0, 0);
        Run("wait 0.3");
        Run("release");
        from = ShipPos;
        Run("wait 0.3");
        Assert.InRange(ShipPos.x - from.x, 0.4f, 0.7f);
        star.transform.position = new Vector3(4, -4, 0);
        Run("wait 0.1");
        from = ShipPos;
        Run("wait 0.5");
        Assert.Equal(from, ShipPos);

        StartLevel(12);
        Park(-4.8f, 8.5f);
        // The black hole's radius is 2, but it pulls at 1.5 units a second from anywhere.
        Vector3 hole = Spawned("BlackHole").transform.position;
        from = ShipPos;
        Assert.True(Vector3.Distance(hole, from) > 2 + 0.4f);
        Run("wait 0.5");
        Vector3 moved = ShipPos - from, toHole = hole - from;
        Assert.InRange((moved.x * toHole.x + moved.y * toHole.y) / toHole.magnitude, 0.6f, 0.8f);
    }

    [Fact]
    public void LevelDataReadsTheSameOnACommaDecimalDevice()
    {
        CultureInfo old = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try
        {
            // Level 2 scrolls at the Rocket's 5 times 0.12 a second, and SpaceTrash2 drifts 2.5 a second.
            StartLevel(2);
            Park(-4.8f, 8.5f);
            float bg = GameObject.Find("Background").transform.position.y, start = Time.time;
            AbstractStarActBehaviour trash = Spawned("SpaceTrash2");
            Assert.Equal(0.6f * (Time.time - start), bg - GameObject.Find("Background").transform.position.y, 1);
            float y = trash.transform.position.y;
            Host.Step(30);
            Assert.Equal(1.25f, Mathf.Abs(y - trash.transform.position.y), 2);
        }
        finally
        {
            CultureInfo.CurrentCulture = old;
        }
    }

    [Fact]
    public void ShipPulledOneUnitPastBorderEndsRun()
    {
        StartLevel(4);
        Park(-4.8f, 6);
        // A star beyond the left border pulls the ship out; the run ends once it is over a unit past.
        Spawned("NormalStar1").transform.position = ShipPos + new Vector3(-2.7f, 0, 0);
        Assert.True(Until(() =>
        {
            Assert.Equal(ShipPos.x < -4.8f - 1, Over);
            return Over;
        }, 2));
        Run("wait 1.1");
        Assert.True(Active("UIGameOver"));
    }

    [Fact]
    public void EnemyWaitsItsIntervalAndStarsSixSeconds()
    {
        // SpaceTrash1 waits 2 s, less the difficulty term (under 0.25 of it in the first 12 s).
        StartLevel(1);
        List<float> times = SpawnTimes(12, "SpaceTrash1");
        Assert.InRange(times[0], 1.9f, 2.2f);
        Assert.All(times.Zip(times.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 1.5f, 2.1f));

        // NormalStar1 and NormalStar2 wait 8 and 10 s, and no star comes within 6 s of the last.
        StartLevel(9);
        Park(-4.8f, -8.5f);
        List<float> stars = SpawnTimes(34, "NormalStar");
        Assert.True(stars.Count >= 4);
        Assert.All(stars.Zip(stars.Skip(1), (a, b) => b - a), gap => Assert.True(gap > 6, "gap " + gap));
    }

    /// <summary>When enemies named so came out, over that many seconds.</summary>
    private static List<float> SpawnTimes(float seconds, string name)
    {
        var times = new List<float>();
        for (int i = 0; i < seconds * 60; i++)
        {
            var before = Enemies.Select(e => e.gameObject).ToList();
            Host.Step(1);
            times.AddRange(Enemies.Where(e => e.name.StartsWith(name) && !before.Contains(e.gameObject)).Select(e => Time.time));
        }
        Assert.False(Over);
        return times;
    }
}
