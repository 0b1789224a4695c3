/*
 * Unit tests pin down the core game rules: armor-based damage reduction and stat clamping, enemy
 * growth between combats, turn order, upgrade arithmetic and its text, and timed log and fade
 * callbacks.
 */
using UnityEngine;
using Xunit;

// The rules the jobs rest on
public class RuleTests
{
    [Fact]
    public void DamageReductionAndStatBounds()
    {
        StatsEntity stats = new SceneBuilder().enemy;
        stats.SetArmor(10);
        // Armor 10 gives a reduction of one third and armor -10 gives minus one third, both
        // checked to four decimal places.
        Assert.Equal(1 / 3f, stats.DamageReduction, 4);
        stats.SetArmor(-10);
        Assert.Equal(-1 / 3f, stats.DamageReduction, 4);

        stats.SetHealth(50);
        // Current health is held between 0 and the total set just before, and current damage is
        // raised to at least 1.
        stats.CurrentHealth = 80;
        Assert.Equal(50, stats.CurrentHealth);
        stats.CurrentHealth = -10;
        Assert.Equal(0, stats.CurrentHealth);
        stats.CurrentDamage = 0;
        Assert.Equal(1, stats.CurrentDamage);
    }

    [Fact]
    public void EnemyGrowsTenPercentOfItsOriginPerCombat()
    {
        Game game = Game.Combat(45, 0, 9, 0);
        Assert.Equal(45, game.scene.enemy.TotalHealth);
        GameManager.instance.StartCombat();
        GameManager.instance.StartCombat();
        // Two combats each add 4.5 to the original 45 health, giving 54; damage grows by 0.9 twice
        // from 9 to 10.8, asserted as 11.
        Assert.Equal(54, game.scene.enemy.TotalHealth);
        Assert.Equal(11, game.scene.enemy.CurrentDamage);
    }

    [Fact]
    public void FirstTurnSwapsThenSpeedDecidesThenTheyAlternate()
    {
        Game game = Game.Combat(60, 0, 0, 100);
        // The first command is followed by two enemy attacks and the second by one.
        Assert.Equal(2, Game.Count(game.Type("shield bash"), "log: Enemy attacked you"));
        Assert.Equal(1, Game.Count(game.Type("shield bash"), "log: Enemy attacked you"));
    }

    [Fact]
    public void UpgradeAddsBeforeMultiplyingAndSkipsZeroFields()
    {
        StatsObject stats = ScriptableObject.CreateInstance<StatsObject>();
        stats.health = 100;
        stats.damage = 10;
        stats.speed = 5;
        stats.Upgrade(new UpgradePart { plusHealth = 20, multiplierHealth = 0.5f, multiplierDamage = 1.25f });
        // (100 + 20) * 0.5 = 60 and 10 * 1.25 = 12.5, asserted as 12; speed and armor stay
        // unchanged because their fields are zero.
        Assert.Equal(60, stats.health);
        Assert.Equal(12, stats.damage);
        Assert.Equal(5, stats.speed);
        Assert.Equal(0, stats.armor);
    }

    [Fact]
    public void UpgradeInfoListsPlusValuesThenPercentages()
    {
        UpgradePart part = new UpgradePart { plusHealth = 20, multiplierDamage = 1.2f, multiplierHealth = 0.9f };
        // A multiplier of 0.9 shows as -10% and 1.2 as +20%; platform newlines are normalised
        // before comparing.
        Assert.Equal("20 Health\n-10% Health\n+20% Damage\n", part.GetInfo().Replace(System.Environment.NewLine, "\n"));
        Assert.Equal(string.Empty, new UpgradePart().GetInfo());
    }

    [Fact]
    public void LogAndFadeCallBackOnceTheirTimeHasPassed()
    {
        SceneBuilder scene = Game.Combat(60, 0, 0, -100).scene;
        int logged = 0, faded = 0;
        ActionLog.instance.gameObject.SetActive(true);
        ActionLog.instance.ShowActionLog("x", 1f, () => logged++);
        scene.blackPanel.StartFade(1f, true, () => faded++);
        scene.Play(0.5f);
        // Halfway through, neither callback has fired and the panel alpha is about 0.5.
        Assert.Equal(0, logged + faded);
        Assert.Equal(0.5f, scene.blackPanel.GetComponent<CanvasGroup>().alpha, 1);
        scene.Play(1f);
        Assert.Equal(1, logged);
        Assert.Equal(1, faded);
        Assert.True(scene.blackPanel.GetComponent<CanvasGroup>().alpha >= 1);
    }
}
