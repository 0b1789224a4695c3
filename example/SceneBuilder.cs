// Does Unity's part: builds the scene the game's scripts expect (objects, serialized fields,
// stats and upgrade assets), turns typed lines into clicks and pointing, and plays frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Stands in for Unity's scene loading and input for the game's scripts. The constructor creates
/// every object, adds the scripts and UI components, wires their private serialized fields by
/// reflection and fills two tables: buttons by label, and screen readers that give a printable
/// string, or null while their object is hidden. Send turns one typed line into a click, a pointer
/// enter or a pointer exit on a registered button. Play then advances the static Engine at a fixed
/// step, and Screen reads every registered value at once so the caller can compare frames. Each
/// instance takes over the Engine's script list, which its constructor clears.
/// </summary>
public class SceneBuilder
{
    /// <summary>
    /// Every frame passes this fixed delta to Time.deltaTime, so an 8-second Play runs about 240
    /// frames and timed effects advance the same way on every run.
    /// </summary>
    const float FrameStep = 1f / 30;

    /// <summary>
    /// The same array reference is handed to the GameManager as originEnemies, so changing its
    /// entries or their stats here reaches the game directly.
    /// </summary>
    public StatsObject[] enemies;
    public StatsEntity player, enemy;
    public UpGradeSystem upGradeSystem;
    public Transition blackPanel;

    // Buttons by label: the object that must show, and what a click calls
    readonly Dictionary<string, (GameObject target, Action click)> buttons = new Dictionary<string, (GameObject, Action)>();
    // What the screen shows, by label; null while hidden
    readonly Dictionary<string, Func<string>> screen = new Dictionary<string, Func<string>>();
    /// <summary>
    /// Listed by the panels entry in this order whenever they are active, for example GamePlay,
    /// ActionLog, EndCombat, Victory.
    /// </summary>
    GameObject[] panels;

    public SceneBuilder()
    {
        // The Engine's script list is static: clearing it first stops scripts of an earlier scene
        // from still getting frames alongside this one.
        Engine.Clear();
        GameObject canvas = new GameObject("Canvas");
        GameObject black = Child("BlackPanel", canvas);
        blackPanel = black.AddComponent<Transition>();
        CanvasGroup blackGroup = black.AddComponent<CanvasGroup>();
        // A CanvasGroup starts at alpha 1, which the black panel entry would show as dark; 0 makes
        // the scene open clear.
        blackGroup.alpha = 0;
        Set(blackPanel, "canvasGroup", blackGroup);
        // Only the ends of a fade print: any alpha strictly between 0 and 1 gives null, which the
        // host skips.
        Show("black panel", black, () => blackGroup.alpha >= 1 ? "dark" : blackGroup.alpha <= 0 ? "clear" : null);
        // The canvas is never hidden, so this entry always has a value, possibly empty.
        Show("panels", canvas, () => string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        GameObject managers = new GameObject("Managers");
        // Every object is still active while the constructor runs, so each script added here gets
        // its Awake inside AddComponent, before any Set call below. Only Start, run on the first
        // frame its object is active, sees the wired fields. Scripts under GamePlay and EndCombat
        // start later, when those panels are first shown.
        GameManager gameManager = managers.AddComponent<GameManager>();
        AttackSystem attack = managers.AddComponent<AttackSystem>();
        managers.AddComponent<AudioSource>();
        AudioManager audio = managers.AddComponent<AudioManager>();
        // Each public AudioClip field of AudioManager gets a clip named after that field, so a
        // played sound prints as the field's name, such as knight_heroic_strike.
        foreach (FieldInfo field in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            field.SetValue(audio, new AudioClip { name = field.Name });
        }

        GameObject menu = Child("Menu", canvas);
        Menu menuScript = menu.AddComponent<Menu>();
        Button("play", menu, menuScript.OnClick_Play);
        Button("exit", menu, menuScript.OnClick_Exit);

        GameObject gamePlay = Child("GamePlay", canvas);
        player = Fighter("player", gamePlay);
        enemy = Fighter("enemy", gamePlay);

        GameObject powers = Child("Powers", gamePlay);
        PowersDisplay display = powers.AddComponent<PowersDisplay>();
        TextMeshProUGUI[] tooltip = { Child<TextMeshProUGUI>("Name", powers), Child<TextMeshProUGUI>("Description", powers), Child<TextMeshProUGUI>("Does", powers) };
        Set(display, "txtName", tooltip[0]);
        Set(display, "txtDescription", tooltip[1]);
        Set(display, "txtDoes", tooltip[2]);
        GameObject knightStuff = Child("Knight Powers", powers);
        // Each power button carries tooltip texts and calls the matching AttackSystem method when
        // clicked.
        Power("heroic strike", knightStuff, attack.HeroicStrike, "A mighty blow of the sword", "Deals full damage, less the enemy's armour");
        Power("shield bash", knightStuff, attack.ShieldBash, "Strikes the enemy with the shield", "No stat changes");
        Power("divine blessing", knightStuff, attack.DivineBlessing, "A prayer answered", "Heals 25% of total health");
        Power("holy strength", knightStuff, attack.HolyStrength, "Faith hardens the armour", "Armour +5");
        GameObject wolfStuff = Child("Wolf Powers", powers);
        Power("slash", wolfStuff, attack.Slash, "Claws tear at the enemy", "Deals full damage, less the enemy's armour");
        Power("demoralizing howl", wolfStuff, attack.DemoralizingHowl, "A howl that breaks the will", "Enemy speed -3 and armour -3");
        Power("vicious bite", wolfStuff, attack.ViciousBite, "Feeds on the enemy", "Heals 20% of total health, deals half damage");
        Power("darkness shroud", wolfStuff, attack.DarknessShroud, "Hides in the shadows", "No stat changes");
        // Lists labels of buttons that carry a PowerButton and are active in the hierarchy, so
        // only the visible hero's set appears, in the order the buttons were added.
        Show("powers", powers, () => string.Join(", ", buttons.Where(b => b.Value.target.GetComponent<PowerButton>() != null && b.Value.target.activeInHierarchy).Select(b => b.Key)));
        // Stays null while the Name text is empty, so nothing prints before the first hover; after
        // that, the three texts are joined with " - ".
        Show("tooltip", powers, () => tooltip[0].text == string.Empty ? null : string.Join(" - ", tooltip.Select(t => t.text)));

        GameObject actionLog = Child("ActionLog", gamePlay);
        Text log = Child<Text>("Text", actionLog);
        Set(actionLog.AddComponent<ActionLog>(), "txtActionName", log);
        Show("log", actionLog, () => log.text);

        GameObject endCombat = Child("EndCombat", canvas);
        EndGame endGame = endCombat.AddComponent<EndGame>();
        GameObject victory = Child("Victory", endCombat);
        upGradeSystem = victory.AddComponent<UpGradeSystem>();
        upGradeSystem.canvasGroup = victory.AddComponent<CanvasGroup>();
        upGradeSystem.cardWolf = Card("wolf card", victory, upGradeSystem.OnClick_Card_Wolf);
        upGradeSystem.cardKnight = Card("knight card", victory, upGradeSystem.OnClick_Card_Knight);
        // Each upgrade pairs a part for the wolf with a part for the knight. The wolf card shows
        // forWolf entries, for example "wolf: 20 Health, +20% Damage; knight: 2 Armor".
        upGradeSystem.forWolf = new[] { Upgrade(new UpgradePart { plusHealth = 20, multiplierDamage = 1.2f }, new UpgradePart { plusArmor = 2 }), Upgrade(new UpgradePart { plusSpeed = 2, plusArmor = 3 }, new UpgradePart { plusHealth = 10 }) };
        upGradeSystem.forKnight = new[] { Upgrade(new UpgradePart { plusDamage = 2 }, new UpgradePart { plusHealth = 20, multiplierDamage = 1.1f }), Upgrade(new UpgradePart { plusSpeed = 1 }, new UpgradePart { plusArmor = 5, multiplierHealth = 0.9f }) };
        GameObject death = Child("Death", endCombat);
        Button("menu", death, endGame.OnClick_BackMenu);
        endGame.upGradeSystem = upGradeSystem;
        endGame.goDeathPanel = death;
        endGame.goVitoryPanel = victory;
        endGame.goGamePlay = gamePlay;
        endGame.goMainMenu = menu;

        // The arguments are name, health, armor, damage and speed: the Goblin has 60 health, 2
        // armor, 10 damage and speed 6.
        enemies = new[] { Stats("Goblin", 60, 2, 10, 6), Stats("Orc", 90, 8, 14, 3), Stats("Skeleton", 70, 4, 12, 5) };
        gameManager.originKnight = Stats("Knight", 100, 10, 15, 5);
        gameManager.originWolf = Stats("Wolf", 80, 5, 20, 8);
        gameManager.blackPanel = blackPanel;
        Set(gameManager, "attackSystem", attack);
        Set(gameManager, "originEnemies", enemies);
        Set(gameManager, "statsPlayer", player);
        Set(gameManager, "statsEnemy", enemy);
        Set(gameManager, "goPowers", powers);
        Set(gameManager, "goActionLog", actionLog);
        // Each hero's powers sit in a single container, passed as a one-element array.
        Set(gameManager, "wolfStuff", new[] { wolfStuff });
        Set(gameManager, "knightStuff", new[] { knightStuff });
        Set(gameManager, "goMenu", menu);
        Set(gameManager, "goGamePlay", gamePlay);
        Set(gameManager, "goEndCombat", endCombat);
        attack.endGame = endGame;
        Set(attack, "goPowers", powers);
        Set(attack, "goActionLog", actionLog);
        Set(attack, "statsPlayer", player);
        Set(attack, "statsEnemy", enemy);
        Set(attack, "audiogame", audio);

        // As the scene starts: the menu shown, the rest hidden
        gamePlay.SetActive(false);
        endCombat.SetActive(false);
        panels = new[] { menu, gamePlay, powers, actionLog, endCombat, victory, death };
    }

    // A typed line: a click on the button of that label, "hover NAME" or "leave NAME"; false when it names nothing on screen
    public bool Send(string line)
    {
        // "hover " and "leave " are six characters long: the verb keeps the first five and the
        // label starts after the space. A bare "hover" with no space is looked up as a button
        // label.
        string verb = line.StartsWith("hover ") || line.StartsWith("leave ") ? line.Substring(0, 5) : null;
        string label = verb == null ? line : line.Substring(6);
        // The lookup is exact and case-sensitive. A button under a hidden panel counts as absent,
        // as "hover slash" does during the knight's combat.
        if (!buttons.TryGetValue(label, out var button) || !button.target.activeInHierarchy)
        {
            return false;
        }
        if (verb == "hover")
        {
            // The handler gets no PointerEventData. A button with no handler is still reported as
            // sent, though nothing happens.
            button.target.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(null);
        }
        else if (verb == "leave")
        {
            button.target.GetComponent<IPointerExitHandler>()?.OnPointerExit(null);
        }
        else
        {
            // The bound method is called directly, with no check of CanvasGroup.interactable.
            button.click();
        }
        return true;
    }

    // Plays frames at the fixed step, long enough by default for fades and the enemy's turns
    public void Play(float seconds = 8, Action afterFrame = null)
    {
        // The frame count is compared as a float, so a fractional remainder adds one more frame:
        // 7.5 frames' worth of seconds runs 8 frames.
        for (int frame = 0; frame < seconds / FrameStep; frame++)
        {
            Engine.Frame(FrameStep);
            // The callback runs after every frame, not once at the end, so a value that lasts a
            // single frame is still seen.
            afterFrame?.Invoke();
        }
    }

    // What the screen shows now, by label; null for what is hidden
    public Dictionary<string, string> Screen()
    {
        // Every getter runs on each call; nothing is cached between calls.
        return screen.ToDictionary(item => item.Key, item => item.Value());
    }

    // Sets a serialized field, as Unity's loader does
    static void Set(object target, string field, object value)
    {
        // Only non-public instance fields are searched, which is why public fields are assigned
        // directly in the constructor. A name that matches nothing leaves GetField null, and
        // SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static T Child<T>(string name, GameObject parent) where T : Component, new()
    {
        return Child(name, parent).AddComponent<T>();
    }

    void Show(string label, GameObject panel, Func<string> value)
    {
        // Visibility is checked on every read, so the value getter never runs while the panel is
        // hidden. Reusing a label replaces the earlier entry.
        screen[label] = () => panel.activeInHierarchy ? value() : null;
    }

    GameObject Button(string label, GameObject parent, Action click)
    {
        GameObject button = Child(label, parent);
        // A repeated label replaces the earlier button.
        buttons[label] = (button, click);
        return button;
    }

    void Power(string label, GameObject parent, Action click, string description, string does)
    {
        PowerButton power = Button(label, parent, click).AddComponent<PowerButton>();
        // "holy strength" becomes "Holy Strength", the name the tooltip shows.
        Set(power, "powerName", System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(label));
        Set(power, "powerDescription", description);
        Set(power, "powerDoes", does);
    }

    Card Card(string label, GameObject parent, Action click)
    {
        GameObject button = Button(label, parent, click);
        Card card = button.AddComponent<Card>();
        Text forWolf = Child<Text>("Wolf", button);
        Text forKnight = Child<Text>("Knight", button);
        Set(card, "txtWolf", forWolf);
        Set(card, "txtKnight", forKnight);
        // Line folds multi-line card texts into one line, and the x scale shows hover growth, for
        // example scale 1.2 while the card is pointed at.
        Show(label, button, () => $"wolf: {Line(forWolf.text)}; knight: {Line(forKnight.text)}; scale {button.transform.localScale.x}");
        return card;
    }

    StatsEntity Fighter(string label, GameObject parent)
    {
        GameObject fighter = Child(label, parent);
        StatsEntity stats = fighter.AddComponent<StatsEntity>();
        Image picture = Child<Image>("Picture", fighter);
        Set(stats, "imgPicture", picture);
        // Sprites carry the stats asset's name, so this prints Knight, Wolf or the enemy's name;
        // it is null while there is no sprite.
        Show(label + " picture", fighter, () => picture.sprite?.name);

        GameObject bar = Child("HealthBar", fighter);
        HealthBarDisplay healthBar = bar.AddComponent<HealthBarDisplay>();
        Image fill = Child<Image>("Fill", bar);
        Image whiteFill = Child<Image>("WhiteFill", bar);
        Text amount = Child<Text>("Amount", bar);
        Set(healthBar, "imgFill", fill);
        Set(healthBar, "imgWhiteFill", whiteFill);
        Set(healthBar, "txtAmount", amount);
        Set(stats, "healthBarDisplay", healthBar);
        // Two decimals: 50 of 60 health prints fill 0.83.
        Show(label + " health", bar, () => $"{amount.text}, fill {fill.fillAmount:0.00}");
        // With one decimal, a slow drain prints only once per tenth.
        Show(label + " white fill", bar, () => whiteFill.fillAmount.ToString("0.0"));

        foreach (string stat in new[] { "armor", "damage", "speed" })
        {
            GameObject displayer = Child(stat, fighter);
            Text text = Child<Text>("Amount", displayer);
            StatDisplayer statDisplayer = displayer.AddComponent<StatDisplayer>();
            Set(statDisplayer, "txtAmount", text);
            // Field names are built as sd plus the capitalised stat: sdArmor, sdDamage, sdSpeed.
            Set(stats, "sd" + char.ToUpper(stat[0]) + stat.Substring(1), statDisplayer);
            // Only exact green and exact red are named; any other colour prints as white.
            Show(label + " " + stat, displayer, () => $"{text.text} {(text.color == Color.green ? "green" : text.color == Color.red ? "red" : "white")}");
        }
        return stats;
    }

    static string Line(string text)
    {
        // Trailing whitespace is removed first so that a final line break adds no empty item; the
        // remaining line breaks become ", ".
        return text.TrimEnd().Replace(Environment.NewLine, ", ");
    }

    static StatsObject Stats(string name, int health, int armor, int damage, int speed)
    {
        StatsObject stats = ScriptableObject.CreateInstance<StatsObject>();
        stats.picture = new Sprite { name = name };
        stats.health = health;
        stats.armor = armor;
        stats.damage = damage;
        stats.speed = speed;
        return stats;
    }

    static UpgradeObject Upgrade(UpgradePart forWolf, UpgradePart forKnight)
    {
        UpgradeObject upgrade = ScriptableObject.CreateInstance<UpgradeObject>();
        upgrade.wolf = forWolf;
        upgrade.knight = forKnight;
        return upgrade;
    }
}
