/*
 * Checks the speed-boost skill by measuring, through Follow, the share of a fresh one-unit drag
 * the ship covers in one frame: 0.1 normally and 0.25 when boosted. Time.time bounds the boost at
 * about 3 s and the next launch at about 10 s after the first, and clicks made during the boost or
 * the cool-down change nothing.
 */
using UnityEngine;
using Xunit;

/// <summary>The speed-boost skill.</summary>
public class SkillTests : PlayTest
{
    /// <summary>A fresh one-unit drag sideways: the part of it the ship follows in one frame.</summary>
    private static float Follow()
    {
        // Releasing first makes the next touch begin a new drag from where the ship now is.
        Run("release");
        Vector3 from = ShipPos;
        // The ship steps right when far left and left otherwise. Dividing by dx makes the result
        // positive either way.
        float dx = from.x < -3.5f ? 1 : -1;
        Drag("touch", from.x, from.y);
        Drag("drag", from.x + dx, from.y);
        return (ShipPos.x - from.x) / dx;
    }

    [Fact]
    public void BoostLastsItsDurationThenCoolsDown()
    {
        StartLevel(1);
        Park(-4, 8);
        Transform fire = Ship.transform.Find("FireAnim");
        // The Rocket (speed 5) follows a tenth of the way each frame; boosted, 2.5 times that.
        Assert.Equal(0.1f, Follow(), 3);
        Run("click SkillBut");
        float launched = Time.time;
        Assert.Equal(0.25f, Follow(), 3);
        Assert.Equal(new Vector3(0, -1.3f, 0), fire.localPosition);
        Assert.Equal(new Vector3(1.5f, 1.5f, 1), fire.localScale);
        Run("wait 1");
        Run("click SkillBut");
        Assert.Equal(0.25f, Follow(), 3);
        // A second click while boosted does nothing, and one second in the cool-down slider reads
        // about 0.1.
        Assert.InRange(Value("SkillCoolDown"), 0.1f, 0.12f);
        Assert.True(Until(() => fire.localScale == Vector3.one, 2));
        Assert.InRange(Time.time - launched, 2.95f, 3.1f);
        Assert.Equal(new Vector3(0, -0.8f, 0), fire.localPosition);
        Assert.Equal(0.1f, Follow(), 3);
        Run("click SkillBut");
        // A click during the cool-down gives no boost.
        Assert.Equal(0.1f, Follow(), 3);
        Assert.Equal(Vector3.one, fire.localScale);
        Assert.True(Until(() => Value("SkillCoolDown") >= 1, 8));
        Assert.InRange(Time.time - launched, 9.95f, 10.1f);
        Run("click SkillBut");
        Assert.Equal(0.25f, Follow(), 3);
        Assert.True(Value("SkillCoolDown") < 0.01f);
        Assert.False(Over);
    }
}
