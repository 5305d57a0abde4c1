/*
 * Drives whole levels through the Play helpers and checks combat by its visible results: player
 * health, heart images and the hurt flag after enemy contact, paint shots that flash and then turn
 * into player tiles, camera shake, chasing, painting and boss enemies, spawner timing and pickups.
 * Each test boots a scene with Host.Boot, moves simulated time on with Do("wait ...") or
 * Engine.Frame, and reads state through Find, Named, Tiles, Shown and AudioSource.played. The
 * waits sit just before or just after the moments the asserts expect, so changing a game interval
 * means moving them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;
using static Play;

public class CombatTests
{
    /// <summary>
    /// Hearts go dark from the highest number down: at 80 health Heart5 is off and Heart4 is still
    /// on, so each heart stands for 20 health.
    /// </summary>
    static Image Heart(int i) => GameObject.Find($"HealthUI/Heart{i}").GetComponent<Image>();

    [Fact]
    public void EnemyContactHurtsGivesTwoSecondsOfInvincibilityAndDeathLoses()
    {
        Host.Boot(3);
        Do("wait 13.2");
        var player = Find<PlayerController>();
        var animator = player.GetComponent<Animator>();
        // Stepping away to (0, -3) and then onto (x, 4) makes each call a new contact rather than
        // one that continues.
        void TouchAt(float x)
        {
            player.transform.position = new Vector3(0, -3, 0);
            Do("wait 0.05");
            player.transform.position = new Vector3(x, 4, 0);
            Do("wait 0.05");
        }

        TouchAt(8);
        // One contact costs 20 health, so 100 becomes 80.
        Assert.Equal(80f, player.health);
        Assert.False(Heart(5).enabled);
        Assert.True(Heart(4).enabled);
        Assert.True(animator.GetBool("isHurt"));
        Assert.Contains("PlayerHit", AudioSource.played);
        Assert.True(GameObject.Find("DamageEffect/Vignette").GetComponent<Image>().color.a > 0);

        // A second contact inside the two-second invincibility window leaves health at 80.
        TouchAt(10);
        Assert.Equal(80f, player.health);
        // isHurt clears about a second after the hit, before invincibility ends.
        Do("wait 1");
        Assert.False(animator.GetBool("isHurt"));

        Do("wait 1");
        // Just over two seconds after the first hit, a contact hurts again: 80 minus 20 gives 60.
        TouchAt(10);
        Assert.Equal(60f, player.health);

        // At 20 health the next hit is fatal; the 2.1 s wait outlasts the invincibility from the
        // previous hit.
        player.health = 20f;
        Do("wait 2.1");
        TouchAt(10);
        Assert.Equal(0f, player.health);
        Assert.True(Shown("LoseText"));
        // Death shows LoseText and freezes the game by setting timeScale to 0.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void PaintShotFliesTwoSecondsThenFlashesAPatchIntoPlayerTiles()
    {
        Host.Boot(3);
        // Two clicks in a row give only one bubble, so a second shot is refused while the first is
        // still flying.
        Do("wait 0.5", "aim 3 0", "click", "click");
        Assert.Single(Named("Bubble(Clone)"));
        Assert.Single(AudioSource.played, c => c == "Shoot");

        // After its two-second flight the bubble is gone and its explosion has played; the patch
        // first appears only as FlashTile cells, with no PlayerTile yet.
        Do("wait 2");
        Assert.Empty(Named("Bubble(Clone)"));
        Assert.Contains("BubbleExplosion", AudioSource.played);
        Assert.Equal(0, Tiles("PlayerTile"));
        int flashed = Tiles("FlashTile");
        Assert.InRange(flashed, 1, 200);

        // About 0.6 s later every flashed cell has become a PlayerTile, one for one.
        Do("wait 0.6");
        Assert.Equal(0, Tiles("FlashTile"));
        Assert.Equal(flashed, Tiles("PlayerTile"));
        var tilemap = Find<Tilemap>();
        // Every painted cell lies within 7 units of (4, 0), close to where the shot aimed at (3,
        // 0).
        Assert.All(tilemap.cellBounds.allPositionsWithin.Where(p => tilemap.GetTile(p) != null),
            p => Assert.True(Vector2.Distance(new Vector2(p.x, p.y), new Vector2(4, 0)) < 7f));

        // Once the first bubble is gone, a click fires again.
        Do("click");
        Assert.Equal(2, AudioSource.played.Count(c => c == "Shoot"));
    }

    [Fact]
    public void ScreenShakeJoltsTheCameraAndPutsItBack()
    {
        Host.Boot(3);
        var camera = Camera.main.transform;
        // Clicking at 0.5 s and then waiting 1.95 s stops just short of the two-second flight, so
        // the frames sampled next cover the burst and its shake.
        Do("wait 0.5", "aim 3 0", "click", "wait 1.95");
        var seen = new List<Vector3>();
        for (int i = 0; i < 12; i++)
        {
            Engine.Frame();
            seen.Add(camera.position);
        }
        Assert.Contains(seen, p => p.x != 0 || p.y != 0);
        // At least one sampled position is off the origin, and none is farther than 0.2 from it.
        Assert.All(seen, p => Assert.True(p.magnitude <= 0.2f + 1e-4f));

        // A shake started during another still ends where the first began.
        ScreenShake.Instance.ShakeScreen();
        Engine.Frame();
        // This call comes one frame into the first shake; 0.5 s later both are over and the camera
        // sits exactly at zero, not at an offset left by the first shake.
        ScreenShake.Instance.ShakeScreen();
        Do("wait 0.5");
        Assert.Equal(Vector3.zero, camera.position);
    }

    [Fact]
    public void ChasersStepTowardThePlayerFlipAndDieAfterHalfASecond()
    {
        Host.Boot(4);
        Do("wait 10.1");
        var enemy1 = Named("Enemy1").Single();
        var enemy2 = Named("Enemy2").Single();
        // Enemy1 starts at (-8, 4), and two seconds later it stands exactly one unit to the right,
        // so it moves in whole steps; an x scale of -1 is the flip.
        Assert.Equal(new Vector3(-8, 4, 0), enemy1.transform.position);
        Do("wait 2");
        Assert.Equal(new Vector3(-7, 4, 0), enemy1.transform.position);
        Assert.Equal(-1f, enemy1.transform.localScale.x);
        Assert.True(enemy1.GetComponent<Animator>().GetBool("isRunning"));

        // A shot into Enemy2 kills it and every enemy standing on a painted cell.
        var target = enemy2.transform.position;
        // The player is placed two units to the right of Enemy2 and aims straight at it, so the
        // shot has only a short way to fly.
        Find<PlayerController>().transform.position = new Vector3(target.x + 2, target.y, 0);
        Do($"aim {target.x} {target.y}", "click", "wait 0.6");
        Assert.True(enemy2.GetComponent<Animator>().GetBool("died"));
        bool painted = Find<Tilemap>().GetTile(new Vector3Int(-7, 4, 0)) != null;
        // Enemy1 at (-7, 4) dies exactly when its cell was painted, whichever way the patch fell.
        Assert.Equal(painted, enemy1.GetComponent<Animator>().GetBool("died"));
        Do("wait 0.2");
        // Enemy2 still exists 0.2 s after its death flag is seen and is gone 0.3 s after that; ==
        // null works because the stub's == treats a destroyed object as null.
        Assert.True(enemy2 != null);
        Do("wait 0.3");
        Assert.True(enemy2 == null);
    }

    [Fact]
    public void PaintersJitterThenPaintEnemyTilesAndVanish()
    {
        Host.Boot(4);
        Do("wait 20.1");
        var painter = Named("PainterEnemy").Single().transform;
        Do("wait 1");
        // A second after it appears the painter has kept x at -8 but left y 4, which is the
        // jitter, and it has painted nothing yet.
        Assert.Equal(-8f, painter.position.x);
        Assert.NotEqual(4f, painter.position.y);
        Assert.Equal(0, Tiles("EnemyTile"));

        Do("wait 5");
        // Within five more seconds it has removed itself and left between 1 and 360 enemy tiles.
        Assert.True(painter == null);
        Assert.InRange(Tiles("EnemyTile"), 1, 360);
    }

    [Fact]
    public void SpawnersAlternateTheirGroupsOrRepeatTheOne()
    {
        Host.Boot(4);
        // In the second level the first group appears between 9.9 s and 10.1 s, then the groups
        // alternate A, B, A every 10 s.
        Do("wait 9.9");
        Assert.Empty(Named("EnemyGroupA(Clone)"));
        Do("wait 0.2");
        Assert.Single(Named("EnemyGroupA(Clone)"));
        Do("wait 10");
        Assert.Single(Named("EnemyGroupB(Clone)"));
        Do("wait 10");
        Assert.Equal(2, Named("EnemyGroupA(Clone)").Length);

        // In the first level EnemySpawner_2 comes only after 2.9 s, and its one group appears by
        // 13.2 s and again 10 s later.
        Host.Boot(3);
        Do("wait 2.9");
        Assert.Empty(Named("EnemySpawner_2"));
        Do("wait 10.3");
        Assert.Single(Named("EnemyGroup(Clone)"));
        Do("wait 10");
        Assert.Equal(2, Named("EnemyGroup(Clone)").Length);
    }

    [Fact]
    public void CollectiblesAppearInTheAreaEachIntervalReplacingTheLast()
    {
        Host.Boot(4);
        // Out of the area, so the player picks none up.
        Do("hold D", "wait 2", "release D", "wait 8.1");
        var first = Named("Heart(Clone)").Single();
        Assert.InRange(first.transform.position.x, -8, 8);
        Assert.InRange(first.transform.position.y, -4, 4);
        // The first heart appears by 10.1 s; ten seconds later it has been destroyed and exactly
        // one new heart exists.
        Do("wait 10");
        Assert.True(first == null);
        Assert.Single(Named("Heart(Clone)"));
    }

    [Fact]
    public void BossPatrolsAndPaintsAStripeWithItsAttack()
    {
        Host.Boot(5);
        var boss = Find<BossController>();
        float minX = 0, maxX = 0;
        // Steps frame by frame until the boss's effect object turns on, recording the farthest x
        // it reached each way.
        while (!boss.effect.activeSelf && Time.time < 16)
        {
            Engine.Frame();
            minX = System.Math.Min(minX, boss.transform.position.x);
            maxX = System.Math.Max(maxX, boss.transform.position.x);
        }
        // The attack starts between 8 s and 15.1 s, after patrols that reach x 5 and x -5, each
        // within 0.1.
        Assert.InRange(Time.time, 8f, 15.1f);
        Assert.InRange(maxX, 5f, 5.1f);
        Assert.InRange(minX, -5.1f, -5f);
        Assert.Equal("BossAttack", AudioSource.played.Last());
        // The parameter name "isAttack " ends in a space, and the lookup has to match it character
        // for character.
        Assert.True(boss.animator.GetBool("isAttack "));
        var cell = Find<Tilemap>().WorldToCell(boss.transform.position);

        Do("wait 1");
        Assert.False(boss.effect.activeSelf);
        Assert.False(boss.animator.GetBool("isAttack "));
        Do("wait 2");
        var tilemap = Find<Tilemap>();
        var stripe = tilemap.cellBounds;
        // The stripe spans cell.x - 4 to cell.x + 4 and 80 rows up from the boss's cell, which is
        // 9 × 80 = 720 enemy tiles, the only tiles on the map.
        Assert.Equal(720, Tiles("EnemyTile"));
        Assert.Equal((cell.x - 4, cell.y), (stripe.min.x, stripe.min.y));
        Assert.Equal((cell.x + 5, cell.y + 80), (stripe.max.x, stripe.max.y));
    }

    [Fact]
    public void GoldBubbleComesEveryThirtySecondsGoesAfterTenAndCanBePickedUp()
    {
        Host.Boot(5);
        Do("wait 30.1");
        // The first gold bubble appears at (4, 2) by 30.1 s and is gone between 39.9 s and 40.1 s,
        // ten seconds later.
        Assert.Equal(new Vector3(4, 2, 0), Named("GoldBubble(Clone)").Single().transform.position);
        Do("wait 9.8");
        Assert.Single(Named("GoldBubble(Clone)"));
        Do("wait 0.2");
        Assert.Empty(Named("GoldBubble(Clone)"));

        // Standing at the spawn point, the player picks the next one up as soon as it appears.
        Do("hold D", "wait 0.8", "release D", "hold W", "wait 0.3", "release W");
        while (Time.time < 59.9f) Engine.Frame();
        while (Named("GoldBubble(Clone)").Length == 0 && Time.time < 61) Engine.Frame();
        // The second bubble, due at 60 s, must appear by 60.5 s and be gone 0.05 s after that.
        Assert.InRange(Time.time, 59.9f, 60.5f);
        Do("wait 0.05");
        Assert.Empty(Named("GoldBubble(Clone)"));
    }

    [Fact]
    public void SimpleShotRemovesTheFirstEnemyItMeets()
    {
        Host.Boot(6);
        Do("wait 0.1", "aim 3 0", "click", "wait 0.5");
        // Half a second after the click the enemy is still there; 0.6 s later both it and the
        // bubble are gone.
        Assert.Single(Named("Enemy"));
        Do("wait 0.6");
        Assert.Empty(Named("Enemy"));
        Assert.Empty(Named("Bubble(Clone)"));
    }
}
