/*
 * Each test starts a fresh level with Level.Start, feeds input lines through Play.Lines and then
 * reads back components and positions with Get and At. The sword, spin and fireball tests read the
 * hit points of the Enemy1 object. The melee and ranged tests set the other enemy's NavMeshAgent
 * speed to zero so that only one attacker is in play. The last test covers the red flash, the
 * restore of the material and the xp given on a kill, for both enemies.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Level;
using static Play;

public class CombatTests
{
    [Fact]
    public void SwordClickHurtsAnEnemyInReachOncePerPress()
    {
        Level.Start();
        Enemy1 enemy = Get<Enemy1>("Enemy1");
        Animator sword = Get<Animator>("Sword");
        // Pressed before any walking, the swing leaves the enemy at its full 20 but still sets the
        // Click bool.
        Lines("1 Mouse0");
        Assert.Equal(20, enemy.hp);
        Assert.True(sword.GetBool("Click"));
        // After walking into reach, three steps of held Mouse0 take only one hit of 10 (20 to 10),
        // so holding the button does not repeat the hit.
        Lines("80 W", "3 Mouse0");
        Assert.Equal(10, enemy.hp);
        // The right button clears Click and sets ClickRight instead.
        Lines("1 Mouse1");
        Assert.False(sword.GetBool("Click"));
        Assert.True(sword.GetBool("ClickRight"));
    }

    [Fact]
    public void SpinTurnsDrainsEnergyAndHurtsWhatItFacesOnlyWithEnergy()
    {
        Level.Start();
        Player2 hero = Get<Player2>("Player");
        Enemy1 enemy = Get<Enemy1>("Enemy1");
        Lines("80 W");
        // With energy at 0, E neither turns the player (yaw stays 0) nor hurts the enemy.
        hero.energy = 0;
        Lines("1 E");
        Assert.Equal(20, enemy.hp);
        Assert.Equal(0, GameObject.Find("Player").transform.rotation.eulerAngles.y, 2);
        hero.energy = 100;
        // The step without E comes first, so that E gives a fresh press; with energy, one spin
        // step turns the player 10 degrees and takes 3 hit points (20 to 17).
        Lines("1", "1 E");
        Assert.Equal(17, enemy.hp);
        Assert.Equal(10, GameObject.Find("Player").transform.rotation.eulerAngles.y, 2);
        Assert.True(Get<Animator>("Sword").GetBool("Spin"));
        // Fifty steps of holding E leave energy at 85.67 from its refilled 100, so spinning drains
        // energy.
        Lines("50 E");
        Assert.Equal(85.67f, hero.energy, 2);
    }

    [Fact]
    public void FireballCostsManaFliesAndBurnsTheFirstEnemy()
    {
        Level.Start();
        Lines("1 Q");
        // Mana goes from 100 to 80, so one fireball costs 20.
        Assert.Equal(80, Get<Player2>("Player").mana);
        Assert.True(At("Fireball(Clone)") == At("FireballSpawn"));
        Lines("10");
        // Ten steps later the fireball has moved to z = -3.
        Assert.Equal(-3, At("Fireball(Clone)").z, 3);
        Lines("40");
        // The burn takes 5 (20 to 15), and the fireball is destroyed on the hit.
        Assert.Equal(15, Get<Enemy1>("Enemy1").hp);
        Assert.Null(GameObject.Find("Fireball(Clone)"));
    }

    [Fact]
    public void FireballNeedsTwentyManaAndUpgradedOnesPassUnhurtTillTheyExpire()
    {
        Level.Start();
        Player2 hero = Get<Player2>("Player");
        // At 19 mana, one short of the cost, Q spawns nothing.
        hero.mana = 19;
        Lines("1 Q");
        Assert.Null(GameObject.Find("Fireball(Clone)"));
        hero.mana = 100;
        hero.fireball.GetComponent<FIREBALL>().isUpgraded = true;
        Lines("1", "1 Q", "60");
        // The upgraded fireball flies through the enemy without hurting it.
        Assert.Equal(20, Get<Enemy1>("Enemy1").hp);
        // It is still alive after 229 more steps and gone 15 steps later, so it is removed when
        // its lifetime runs out, not on a hit.
        Lines("229");
        Assert.NotNull(GameObject.Find("Fireball(Clone)"));
        Lines("15");
        Assert.Null(GameObject.Find("Fireball(Clone)"));
    }

    [Fact]
    public void MeleeEnemyChasesHitsAboutEveryFourTenthsAndSwingsForASecond()
    {
        Level.Start();
        Get<NavMeshAgent>("Enemy2").speed = 0;
        Player2 hero = Get<Player2>("Player");
        Animator swing = Get<Animator>("Enemy1Mesh");
        // The loop steps one at a time, for at most 200 steps, until the first hit lands; this
        // lines the later counts up with the attack timer.
        Lines("110 W");
        for (int i = 0; i < 200 && hero.hp == 10; i++)
        {
            Lines("1");
        }
        Assert.Equal(9, hero.hp);
        Assert.True(swing.GetBool("Attack"));
        // Twenty-two steps after the first hit the second one lands (9 to 8).
        Lines("22");
        Assert.Equal(8, hero.hp);
        // After backing away with S the Attack bool stays set for a while, and it clears 30 steps
        // later with no new damage, which is the one-second swing of the test's name.
        Lines("25 S");
        Assert.True(swing.GetBool("Attack"));
        Lines("30");
        Assert.False(swing.GetBool("Attack"));
        Assert.Equal(8, hero.hp);
    }

    [Fact]
    public void RangedEnemyHoldsAndFiresEveryThreeSecondsWhileThePlayerIsInside()
    {
        Level.Start();
        Get<NavMeshAgent>("Enemy1").speed = 0;
        Player2 hero = Get<Player2>("Player");
        // This walk puts the player inside the ranged enemy's trigger.
        Lines("60 W A");
        Vector3 held = At("Enemy2");
        // A fireball entering the trigger while the player is inside changes nothing.
        Lines("1 Q", "30");
        Assert.Equal(9, hero.hp);
        Assert.Null(GameObject.Find("Laser(Clone)"));
        // No laser appears until 120 more steps have passed; the hit lands 30 steps after that (9
        // to 8), and meanwhile the enemy holds its place.
        Lines("120");
        Assert.NotNull(GameObject.Find("Laser(Clone)"));
        Lines("30");
        Assert.Equal(8, hero.hp);
        Assert.True(At("Enemy2") == held);
        // Once the player steps back out, no laser is fired and the enemy moves again.
        Lines("60 S D", "100");
        Assert.Null(GameObject.Find("Laser(Clone)"));
        Assert.Equal(8, hero.hp);
        Assert.True(At("Enemy2") != held);
    }

    [Fact]
    public void DamageFlashesRedWithoutTouchingTheOriginalAndDeathGivesXp()
    {
        Level.Start();
        Player2 hero = Get<Player2>("Player");
        Enemy1 melee = Get<Enemy1>("Enemy1");
        Renderer mesh = Get<Renderer>("Enemy1Mesh");
        Lines("80 W", "1 Mouse0", "1");
        // The flash tints only the renderer's own copy of the material (the stub's material getter
        // copies on first read), so the saved originalMat stays white.
        Assert.Equal(Color.red, mesh.sharedMaterial.color);
        Assert.Equal(new Color(1, 1, 1), melee.originalMat.color);
        Lines("15");
        // Fifteen steps later the renderer's material is the saved object itself, not just a white
        // one.
        Assert.Same(melee.originalMat, mesh.sharedMaterial);
        // A second hit of 10 kills the melee enemy, and it is worth 10 xp.
        Lines("1 Mouse0", "1");
        Assert.Null(GameObject.Find("Enemy1"));
        Assert.Equal(10, hero.xp);

        Level.Start();
        hero = Get<Player2>("Player");
        Enemy2 ranged = Get<Enemy2>("Enemy2");
        mesh = Get<Renderer>("Enemy2Mesh");
        // Turning 45 degrees left faces the ranged enemy; the loop waits for the fireball to
        // arrive.
        Lines("1 MouseX=-45", "1 Q");
        for (int i = 0; i < 100 && ranged.hp == 20; i++)
        {
            Lines("1");
        }
        Assert.Equal(15, ranged.hp);
        Assert.Equal(Color.red, mesh.sharedMaterial.color);
        Lines("15");
        Assert.Same(ranged.originalMat, mesh.sharedMaterial);
        // Every Q is followed by a step without it, so each press counts; these three fireballs of
        // 5 bring 15 down to 0, and the kill raises xp from 10 to 20.
        Lines("1 Q", "1", "1 Q", "1", "1 Q", "100");
        Assert.Null(GameObject.Find("Enemy2"));
        Assert.Equal(20, hero.xp);
    }
}
