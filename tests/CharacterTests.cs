using System.Linq;
using UnityEngine;
using Xunit;

public class CharacterTests
{
    private static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    // Job 32
    [Fact]
    public void FirstPersonPlayerWalksJumpsLandsAndTurns()
    {
        World.Start();
        PlayerPrefs.SetFloat("SourcesVolume", 0.5f);
        World.Do("click _playBtn", "click _playBtn", "wait 1");
        AudioSource audio = Player.GetComponent<AudioSource>();
        Transform camera = Camera.main.transform;
        Assert.Equal(0.5f, audio.volume);
        World.Do("axis Vertical 1", "wait 0.25");
        Assert.True(Vector3.Distance(new Vector3(0f, 0.8f, 0f), camera.localPosition) > 0.05f);
        World.Do("wait 0.75", "axis Vertical 0");
        Assert.InRange(Player.transform.position.z, 4f, 6f);
        Assert.Contains(audio.played, c => c.StartsWith("m_FootstepSounds"));
        World.Do("key Space", "wait 0.2");
        Assert.True(Player.transform.position.y > 0.5f);
        World.Do("wait 2");
        Assert.Equal(0f, Player.transform.position.y);
        Assert.Equal(new[] { "m_JumpSound", "m_LandSound" }, audio.played.Where(c => !c.StartsWith("m_Foot")).Reverse().Take(2).Reverse());
        World.Do("axis Mouse X 1", "wait 0.5", "axis Mouse X 0");
        Assert.InRange(Player.transform.eulerAngles.y, 1f, 359f);
        Assert.Empty(EngineHost.Errors);
    }

    // Job 33
    [Fact]
    public void EnemyFollowsThePlayer()
    {
        BattleTests.Battle(1, 1);
        GameObject enemy = BattleTests.Enemies()[0];
        // The player stands beyond the enemy, so going back to the middle would not close in.
        Player.transform.position = enemy.transform.position * 2f;
        float before = Vector3.Distance(enemy.transform.position, Player.transform.position);
        World.Do("wait 1");
        Assert.True(Vector3.Distance(enemy.transform.position, Player.transform.position) < before - 0.5f);
    }

    // Job 34
    [Fact]
    public void NinjaPlaysTheNamedClip()
    {
        BattleTests.Battle(1, 1);
        GameObject ninja = BattleTests.Enemies().First(e => e.GetComponent<ninja>() != null);
        ninja.SendMessage("PlayAnimationClip", "Attack");
        Assert.Equal(new[] { "Attack" }, ninja.GetComponent<Animation>().played);
    }
}
