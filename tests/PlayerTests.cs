/*
 * Each test boots a scene by index with Host.Boot, drives it through Play's hold, release and wait
 * commands, then checks what those inputs produced: position, facing, animator flags, health, the
 * HealthUI hearts, pickups and played sounds. Distances and times in the asserts follow from the
 * movement speed and the timed waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class PlayerTests
{
    [Fact]
    public void PlayerMovesAtSpeedWithDiagonalsNormalisedAndFacesTheWayItGoes()
    {
        Host.Boot(3);
        var player = Find<PlayerController>();
        var animator = player.GetComponent<Animator>();
        Do("hold D", "wait 1");
        Near(5f, player.transform.position.x);
        Assert.True(animator.GetBool("isMoving"));

        Do("release D", "hold LeftArrow", "hold W", "wait 1");
        // Speed 5 along a diagonal is normalised, so each axis gets 5/√2 ≈ 3.54 units in the
        // second.
        Near(5f - 3.54f, player.transform.position.x);
        Near(3.54f, player.transform.position.y);
        // A negative x scale means the sprite faces left.
        Assert.Equal(-1f, player.transform.localScale.x);

        Do("release LeftArrow", "wait 1");
        // Moving straight up keeps the last horizontal facing.
        Assert.Equal(-1f, player.transform.localScale.x);
        Do("release W", "wait 0.1");
        Assert.False(animator.GetBool("isMoving"));
    }

    [Fact]
    public void HeartPickupHealsShowsTheHeartAndIsGone()
    {
        Host.Boot(4);
        Do("wait 0.1");
        var player = Find<PlayerController>();
        player.ModifyHealth(-40f);
        Assert.False(GameObject.Find("HealthUI/Heart4").GetComponent<UnityEngine.UI.Image>().enabled);

        // Going down, then right, walks the player onto the heart pickup.
        Do("hold S", "wait 0.4", "release S", "hold D", "wait 0.5", "release D", "wait 0.1");
        Assert.Equal(80f, player.health);
        Assert.True(GameObject.Find("HealthUI/Heart4").GetComponent<UnityEngine.UI.Image>().enabled);
        Assert.Empty(Named("Heart"));
        Assert.Contains("HeartCollect", AudioSource.played);
    }

    [Fact]
    public void GridPlayerStepsOneTileAtATimeWithWFirst()
    {
        Host.Boot(6);
        var player = GameObject.FindGameObjectWithTag("Player").transform;
        // With W and D pressed together only W moves, so the single step goes up.
        Do("wait 0.5", "hold W", "hold D", "wait 0.1", "release W", "release D", "wait 0.5");
        Assert.Equal(new Vector3(0, 1, 0), player.position);

        // Held for 0.5 s, D steps at once and then every 0.2 s: three tiles.
        Do("hold D", "wait 0.5", "release D", "wait 1");
        Assert.Equal(new Vector3(3, 1, 0), player.position);
    }

    [Fact]
    public void EnemyTouchThroughTheTriggerCostsAHeartThenASecondOfInvincibility()
    {
        Host.Boot(6);
        var attributes = Find<CharacterAttributes>();
        // The 0.45 s walk right brings the player into the enemy's trigger, and one touch costs 20
        // health.
        Do("wait 0.5", "hold D", "wait 0.45", "release D", "wait 0.1");
        Assert.Equal(80f, attributes.health);
        Assert.False(GameObject.Find("HealthUI/Heart5").GetComponent<UnityEngine.UI.Image>().enabled);

        // Out and back in within the second: no damage; again once it has passed: damage.
        string[] outAndIn = { "hold A", "wait 0.05", "release A", "wait 0.2", "hold D", "wait 0.05", "release D", "wait 0.2" };
        // This wait keeps the first re-entry inside the second; the further 0.3 s wait below lets
        // the second re-entry fall after it.
        Do("wait 0.2");
        Do(outAndIn);
        Assert.Equal(80f, attributes.health);
        Do("wait 0.3");
        Do(outAndIn);
        Assert.Equal(60f, attributes.health);

        attributes.ModifySpeed(2f);
        // ModifySpeed adds to the base speed: 5 + 2 = 7.
        Assert.Equal(7f, attributes.speed);
    }
}
