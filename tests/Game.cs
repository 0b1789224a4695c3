using System;
using System.IO;
using System.Linq;
using Xunit;

// The scripts share static instances: one scene at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A game as the start plays it: the scene builder, typed lines, and what the host prints
public class Game
{
    public readonly SceneBuilder scene = new SceneBuilder();
    Program host;
    public string lastOutput;

    public Game(int enemyHealth, int enemyArmor, int enemyDamage, int enemySpeed)
    {
        // The test picks the data: one enemy, one card of each kind
        Array.Fill(scene.enemies, scene.enemies[0]);
        SetEnemy(enemyHealth, enemyArmor, enemyDamage, enemySpeed);
        scene.upGradeSystem.forWolf = new[] { scene.upGradeSystem.forWolf[0] };
        scene.upGradeSystem.forKnight = new[] { scene.upGradeSystem.forKnight[0] };
        // The opening frames print here; they are captured so they stay off the console.
        Capture(() => host = new Program(scene));
    }

    // The knight's first combat
    public static Game Combat(int enemyHealth, int enemyArmor, int enemyDamage, int enemySpeed)
    {
        Game game = new Game(enemyHealth, enemyArmor, enemyDamage, enemySpeed);
        game.Type("play");
        return game;
    }

    // The wolf's combat, after the knight won and the wolf card was picked; lastOutput has what the card printed
    public static Game WolfCombat(int enemyHealth, int enemyArmor, int enemyDamage, int enemySpeed)
    {
        // The enemy has 1 health and 0 damage, so one heroic strike wins the knight's combat.
        Game game = Combat(1, 0, 0, -100);
        game.Type("heroic strike");
        // Set before the card, since the card starts the wolf's combat with the enemy as it then
        // stands.
        game.SetEnemy(enemyHealth, enemyArmor, enemyDamage, enemySpeed);
        game.lastOutput = game.Type("wolf card");
        return game;
    }

    public void SetEnemy(int health, int armor, int damage, int speed)
    {
        StatsObject enemy = scene.enemies[0];
        enemy.health = health;
        enemy.armor = armor;
        enemy.damage = damage;
        enemy.speed = speed;
    }

    public string Type(string line)
    {
        return Capture(() => host.Type(line));
    }

    public static int Count(string output, string line)
    {
        // Whole lines only; a line that merely contains the text does not count.
        return output.Split('\n').Count(l => l == line);
    }

    static string Capture(Action action)
    {
        StringWriter output = new StringWriter();
        // Output stays redirected afterwards; the next Capture replaces it. This relies on tests
        // not running in parallel.
        Console.SetOut(output);
        action();
        return output.ToString();
    }
}
