/*
 * Drives whole games through the Game helper, typing lines as a player would and checking either
 * the text the host prints or the screen table itself. Each test picks the enemy's stats, so the
 * asserted numbers follow from those arguments and from SceneBuilder's hero stats and upgrades.
 * Order matters in several assertions: the host prints changed entries after each frame, in the
 * order SceneBuilder registered them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// One test a job the game sets out to do, played as the start plays it
public class JobTests
{
    [Fact]
    public void StartShowsTheMenuOnly()
    {
        // No line has been typed yet: the host's constructor has played eight seconds, with
        // GamePlay and EndCombat still hidden and the black panel's alpha at 0.
        Dictionary<string, string> screen = new Game(60, 0, 0, 0).scene.Screen();
        Assert.Equal("Menu", screen["panels"]);
        Assert.Equal("clear", screen["black panel"]);
    }

    [Fact]
    public void PlayFadesIntoTheKnightsFirstCombat()
    {
        Game game = new Game(60, 2, 10, 6);
        string output = game.Type("play");
        // A single contiguous block means the fade reached dark and every entry changed within the
        // same frame, printed in registration order; clear comes frames later. ActionLog is not
        // among the shown panels.
        Assert.Contains("black panel: dark\npanels: GamePlay, Powers\nplayer picture: Knight\nplayer health: 100 / 100, fill 1.00\n"
            + "player white fill: 1.0\nplayer armor: 10 white\nplayer damage: 15 white\nplayer speed: 5 white\nenemy picture: Goblin\n"
            + "enemy health: 60 / 60, fill 1.00\nenemy white fill: 1.0\nenemy armor: 2 white\nenemy damage: 10 white\nenemy speed: 6 white\n"
            + "powers: heroic strike, shield bash, divine blessing, holy strength\nblack panel: clear\n", output);
    }

    [Fact]
    public void ExitOnTheMenuQuits()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        // quitting is static and outlives the game, so the handler is removed again before the
        // assertion.
        Application.quitting += onQuit;
        new Game(60, 0, 0, 0).Type("exit");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void KnightsPowersStrikeHealAndHarden()
    {
        // Enemy armor is 10 and damage 0; the heroic strike takes 10 of the enemy's 60 health.
        Game game = Game.Combat(60, 10, 0, -100);
        string output = game.Type("heroic strike");
        Assert.Contains("sound: knight_heroic_strike", output);
        Assert.Contains("enemy health: 50 / 60, fill 0.83", output);
        Assert.Contains("log: Knight attacked the enemy with Heroic Strike", output);

        output = game.Type("shield bash");
        Assert.Contains("sound: knight_shield_bash", output);
        Assert.Contains("log: Knight attacked the enemy with Shield Bash", output);
        // No health entry changes at all: neither the bash nor the enemy's turn, at damage 0,
        // alters a health line.
        Assert.DoesNotContain("health:", output);

        // CurrentHealth is set directly. The heal is 25 of the knight's 100, so 50 becomes 75, and
        // from 90 it stops at 100.
        game.scene.player.CurrentHealth = 50;
        output = game.Type("divine blessing");
        Assert.Contains("sound: knight_divine_blessing", output);
        Assert.Contains("player health: 75 / 100", output);
        Assert.Contains("log: Knight used Divine Blessing", output);
        game.scene.player.CurrentHealth = 90;
        Assert.Contains("player health: 100 / 100", game.Type("divine blessing"));

        output = game.Type("holy strength");
        // The sound is the AudioManager field's name, spelled exactly as the field is.
        Assert.Contains("sound: knight_holy_strenght", output);
        // Armour 10 plus 5 shows as 15, in green.
        Assert.Contains("player armor: 15 green", output);
        Assert.Contains("log: Knight used Holy Strength", output);
    }

    [Fact]
    public void WolfsPowersSlashHowlBiteAndShroud()
    {
        // Wolf health 80 plus the card's 20 gives 100, and damage 20 times 1.2 gives 24. The
        // enemy's 100 health shows as 110, so the slash leaves 86.
        Game game = Game.WolfCombat(100, 0, 0, -100);
        string output = game.Type("slash");
        Assert.Contains("sound: wolf_slash", output);
        Assert.Contains("enemy health: 86 / 110", output);
        Assert.Contains("log: Wolf attacked the enemy with Slash", output);

        output = game.Type("demoralizing howl");
        Assert.Contains("sound: wolf_howl", output);
        // Both stats drop by 3 and show red: 0 becomes -3 and -100 becomes -103.
        Assert.Contains("enemy armor: -3 red\nenemy speed: -103 red", output);
        Assert.Contains("log: Wolf used Demoralizing Howl", output);

        game.scene.player.CurrentHealth = 50;
        // The heal is 20% of 100, so 50 becomes 70; the bite takes the enemy from 86 to 72.
        output = game.Type("vicious bite");
        Assert.Contains("sound: wolf_bite", output);
        Assert.Contains("player health: 70 / 100", output);
        Assert.Contains("enemy health: 72 / 110", output);
        Assert.Contains("log: Wolf attacked the enemy with Vicious Bite", output);

        output = game.Type("darkness shroud");
        Assert.Contains("sound: wolf_shroud", output);
        Assert.Contains("log: Wolf used Darkness Shroud", output);
        // The powers line printing again means the set was hidden during the enemy's turn and
        // shown once it ended.
        Assert.True(output.IndexOf("log: Wolf used Darkness Shroud") < output.IndexOf("log: Enemy attacked you"));
        Assert.Contains("powers: slash, demoralizing howl, vicious bite, darkness shroud\n", output);
    }

    [Fact]
    public void EnemyAttacksBetweenThePlayersTurns()
    {
        Game game = Game.Combat(60, 0, 10, -100);
        string output = game.Type("shield bash");
        int action = output.IndexOf("log: Knight attacked the enemy with Shield Bash");
        int attack = output.IndexOf("log: Enemy attacked you");
        Assert.True(action >= 0 && attack > action);
        // There is exactly one enemy attack per player action; with enemy damage 10, the knight's
        // health falls from 100 to 93.
        Assert.Equal(1, Game.Count(output, "log: Enemy attacked you"));
        Assert.Contains("player health: 93 / 100", output);
        Assert.Contains("panels: GamePlay, Powers\npowers: heroic strike, shield bash, divine blessing, holy strength\n", output);
    }

    [Fact]
    public void HoverShowsThePowersTooltip()
    {
        Game game = Game.Combat(60, 0, 0, -100);
        Assert.Contains("tooltip: Holy Strength - Faith hardens the armour - Armour +5", game.Type("hover holy strength"));
        // The wolf's powers sit in a hidden container during the knight's combat, so Send refuses
        // the line and no frames play.
        Assert.Equal("hover slash: not on screen\n", game.Type("hover slash"));
    }

    [Fact]
    public void VictoryShowsTwoUpgradeCards()
    {
        // With one health point, the strike ends the combat and the victory panel opens.
        Game game = Game.Combat(1, 0, 0, -100);
        string output = game.Type("heroic strike");
        Assert.Contains("enemy health: 0 / 1", output);
        Assert.Contains("panels: GamePlay, ActionLog, EndCombat, Victory", output);
        // Game keeps one upgrade of each list, so the cards show forWolf[0] and forKnight[0], each
        // with both heroes' parts.
        Assert.Contains("wolf card: wolf: 20 Health, +20% Damage; knight: 2 Armor; scale 1", output);
        Assert.Contains("knight card: wolf: 2 Damage; knight: 20 Health, +10% Damage; scale 1", output);
    }

    [Fact]
    public void CardUpgradesBothHeroesAndTheWolfFightsAStrongerEnemy()
    {
        // In the wolf's combat, the enemy's damage 10 becomes 11 and its health 100 becomes 110;
        // the knight's armor is 10 plus the wolf card's 2.
        Game game = Game.WolfCombat(100, 0, 10, -100);
        string output = game.lastOutput;
        Assert.Contains("black panel: dark", output);
        Assert.Contains("player picture: Wolf", output);
        Assert.Equal("100 / 100, fill 1.00", game.scene.Screen()["player health"]);
        Assert.Contains("player damage: 24 white", output);
        Assert.Contains("enemy health: 110 / 110", output);
        Assert.Contains("enemy damage: 11 white", output);
        Assert.Contains("powers: slash, demoralizing howl, vicious bite, darkness shroud", output);
        Assert.Equal(12, GameManager.instance.currentKnight.armor);
    }

    [Fact]
    public void HoveringACardGrowsIt()
    {
        Game game = Game.Combat(1, 0, 0, -100);
        game.Type("heroic strike");
        // Pointer enter scales the card to 1.2 and pointer exit restores 1; each typed line then
        // plays eight seconds.
        Assert.Contains("scale 1.2\n", game.Type("hover wolf card"));
        Assert.Contains("scale 1\n", game.Type("leave wolf card"));
    }

    [Fact]
    public void DefeatLeadsBackToTheMenuAndPlayStartsAfresh()
    {
        // Enemy damage 1000 ends the wolf's combat in defeat.
        Game game = Game.WolfCombat(100, 0, 1000, -100);
        Assert.Contains("panels: GamePlay, ActionLog, EndCombat, Death", game.Type("darkness shroud"));
        Assert.Contains("panels: Menu", game.Type("menu"));
        string output = game.Type("play");
        Assert.Contains("player picture: Knight\nplayer health: 100 / 100", output);
        Assert.Contains("player armor: 10 white", output);
        // After the menu, play restores the knight, and the enemy shows 100 health, without the
        // increase it had in the wolf's combat.
        Assert.Contains("enemy health: 100 / 100", output);
    }

    [Fact]
    public void WhiteFillDrainsDownToTheFill()
    {
        Game game = Game.Combat(60, 0, 0, -100);
        string output = game.Type("heroic strike");
        // Losing 15 of 60 leaves fill 0.75, while the white fill trails behind and is still at 0.9
        // after eight seconds.
        Assert.Contains("enemy health: 45 / 60, fill 0.75", output);
        Assert.Contains("enemy white fill: 0.9", output);
        Assert.DoesNotContain("enemy white fill: 0.8", output);
        for (int i = 0; i < 4; i++)
        {
            // A hover on a visible power changes nothing but plays another eight seconds, so the
            // white fill keeps draining.
            game.Type("hover shield bash");
        }
        Assert.Equal("0.8", game.scene.Screen()["enemy white fill"]);
    }

    [Fact]
    public void PowersEnemyAttacksAndVictoryPlayTheirSounds()
    {
        // Enemy health 15 falls to the knight's heroic strike at armor 0, as the 15-of-60 loss
        // elsewhere shows, so the second action plays the dead sound.
        Game game = Game.Combat(15, 0, 1, -100);
        string output = game.Type("shield bash");
        Assert.Contains("sound: knight_shield_bash\n", output);
        Assert.Contains("sound: enemy_atk\n", output);
        Assert.Contains("sound: dead\n", game.Type("heroic strike"));
    }
}
