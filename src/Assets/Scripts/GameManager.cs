/*
 * Switches from the menu to gameplay and sets up each combat. It copies the origin stat assets
 * into runtime copies and picks a random enemy that grows stronger with each combat. It alternates
 * between knight and wolf and loads both sides into the StatsEntity displays. UpGradeSystem
 * upgrades the public runtime copies between combats; GoGamePlay resets them but StartCombat keeps
 * them, so upgrades last for one run.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [SerializeField] AttackSystem attackSystem;
    //stats de los players 
    public StatsObject originKnight;
    public StatsObject originWolf;
    public StatsObject currentKnight;
    public StatsObject currentWolf;

    //enemigos
    [SerializeField] StatsObject[] originEnemies;
    StatsObject currentEnemy;

    //stats for displayers
    [SerializeField] StatsEntity statsPlayer;
    [SerializeField] StatsEntity statsEnemy;

    public Transition blackPanel;


    int numCombat;

    [SerializeField] GameObject goPowers;
    [SerializeField] GameObject goActionLog;

    //Stuff para mostrar
    [SerializeField] GameObject[] wolfStuff;
    [SerializeField] GameObject[] knightStuff;

    //aux Game Manager
    [SerializeField] GameObject goMenu;
    [SerializeField] GameObject goGamePlay;
    [SerializeField] GameObject goEndCombat;



    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // Runtime instances keep upgrades and scaling off the origin assets; they must exist
        // before GoGamePlay copies into them.
        currentWolf = ScriptableObject.CreateInstance<StatsObject>();  
        currentKnight = ScriptableObject.CreateInstance<StatsObject>(); 
        currentEnemy = ScriptableObject.CreateInstance<StatsObject>(); 
    }

    public void GoGamePlay()
    {
        blackPanel.StartFade(1.6f,true,() =>
        {
            goMenu.SetActive(false);
            goGamePlay.SetActive(true);
            CopyStatsObject(originWolf,currentWolf);
            CopyStatsObject(originKnight,currentKnight);
            // Reset before StartCombat increments it, so the first combat is number 1.
            numCombat = 0;
            StartCombat(); 

            blackPanel.StartFade(1.6f,false);
        });
    }

    public void StartCombat()
    {
        numCombat ++;

        goPowers.SetActive(true);
        goActionLog.SetActive(false);
        attackSystem.ResetScript(); 

        goMenu.SetActive(false);
        goEndCombat.SetActive(false);
        goGamePlay.SetActive(true);

        //Enemigo
        int indexEnemy = Random.Range(0,originEnemies.Length);
        CopyStatsObject(originEnemies[indexEnemy],currentEnemy);
        //Lo hago crecer
        int healthForEnemy = Mathf.RoundToInt(originEnemies[indexEnemy].health + (originEnemies[indexEnemy].health * 0.1f) * (numCombat-1));
        currentEnemy.health = healthForEnemy;
        //Crece el daño tambien
        int damageForEnemy = Mathf.RoundToInt(originEnemies[indexEnemy].damage + (originEnemies[indexEnemy].damage * 0.1f) * (numCombat-1));
        currentEnemy.damage = damageForEnemy;
        //Para saber a quien le toca
        bool wolf =  numCombat%2 ==0;
        

        foreach (var item in wolfStuff)
        {
            item.SetActive(wolf);
        }

        foreach (var item in knightStuff)
        {
            item.SetActive(!wolf);
        }

        StatsObject currentPlayer = wolf? currentWolf : currentKnight;
        SetStats(statsEnemy,currentEnemy);
        // SetStats resets each display's totals, so the player starts every combat at full health.
        SetStats(statsPlayer,currentPlayer);
    }

    void SetStats(StatsEntity entity,StatsObject stats)
    {
        entity.SetPicture(stats.picture);
        entity.SetHealth(stats.health);
        entity.SetDamage(stats.damage);
        entity.SetArmor(stats.armor);
        entity.SetSpeed(stats.speed);
    }

    /// <summary>
    /// Copies field by field into an existing asset instead of swapping references, so references
    /// to currentWolf and currentKnight stay valid.
    /// </summary>
    void CopyStatsObject(StatsObject from, StatsObject to)
    {
        to.picture = from.picture;  // como mi pj cambia de imagen entre villano y heroe, deje este link y anda bien 
        to.health = from.health;
        to.damage = from.damage;
        to.armor = from.armor;
        to.speed = from.speed;
    }
}
