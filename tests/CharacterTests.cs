/*
 * Drives scenes through World commands and checks the player and characters: a first-person walk,
 * jump, landing and mouse turn, an enemy closing in, and a character playing named clips. Each
 * test sets up through World.Start or BattleTests.Battle. It then alternates World.Do scripts with
 * assertions on the text dump that a "show" step returns, on World.Log and on live transforms.
 */
using UnityEngine;
using Xunit;

public class CharacterTests
{
    /// <summary>
    /// Looked up by tag on every access, so it finds whichever player the current scene holds.
    /// </summary>
    private static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    [Fact]
    public void FirstPersonPlayerWalksJumpsLandsAndTurns()
    {
        World.Start();
        // The stored volume is set before the play clicks load the map, and the check below
        // expects the player's AudioSource to pick up 0.5.
        PlayerPrefs.SetFloat("SourcesVolume", 0.5f);
        World.Do("click _playBtn", "click _playBtn", "wait 1", "show");
        Assert.Equal(0.5f, Player.GetComponent<AudioSource>().volume);
        string walking = World.Do("axis Vertical 1", "wait 0.25", "show");
        // After a quarter second of forward input, the camera must have left (0.00, 0.80, 0.00)
        // and footstep sounds must have played.
        Assert.DoesNotContain("camera at (0.00, 0.80, 0.00)", walking);
        Assert.Contains("player sounds m_FootstepSounds", walking);
        World.Do("wait 0.75", "axis Vertical 0", "show");
        // One second of forward input in total leaves the player between 4 and 6 units along z.
        Assert.InRange(Player.transform.position.z, 4f, 6f);
        World.Do("key Space", "wait 0.2");
        Assert.True(Player.transform.position.y > 0.5f);
        // The trailing newline requires the jump and land sounds to be the last entries on the
        // line, in that order.
        Assert.Contains("player sounds m_JumpSound m_LandSound\n", World.Do("wait 2", "show"));
        Assert.Equal(0f, Player.transform.position.y);
        World.Do("axis Mouse X 1", "wait 0.5", "axis Mouse X 0");
        Assert.InRange(Player.transform.eulerAngles.y, 1f, 359f);
        // After two seconds of upward mouse input, the dump line must end with pitch -90.
        Assert.Contains(", pitch -90\n", World.Do("axis Mouse Y 1", "wait 2", "show"));
        Assert.DoesNotContain("Exception", World.Log);
    }

    [Fact]
    public void EnemyFollowsThePlayer()
    {
        BattleTests.Battle(1, 1);
        GameObject enemy = BattleTests.Enemies()[0];
        // The player stands beyond the enemy, so going back to the middle would not close in.
        Player.transform.position = enemy.transform.position * 2f;
        float before = (enemy.transform.position - Player.transform.position).magnitude;
        World.Do("wait 1");
        // The gap must shrink by more than half a unit within one second.
        Assert.True((enemy.transform.position - Player.transform.position).magnitude < before - 0.5f);
    }

    [Fact]
    public void NinjaPlaysTheNamedClip()
    {
        BattleTests.Battle(1, 1);
        Assert.Contains(" playing Attack", World.Do("send Ninja(Clone) PlayAnimationClip Attack", "show"));
        Assert.Contains(" playing Run", World.Do("send Ninja(Clone) PlayAnimationClip Run", "show"));
        // An unknown name keeps Run playing and logs a message instead of switching clip.
        Assert.Contains(" playing Run", World.Do("send Ninja(Clone) PlayAnimationClip NoSuchClip", "show"));
        Assert.Contains("no clip named NoSuchClip", World.Log);
    }
}
