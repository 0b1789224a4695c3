/*
 * Runs the turn-based fight between the player's current character and one enemy, applying each
 * power to the shared StatsEntity components and playing its sound. Every action ends in
 * OnEndAction, which hides the power buttons and shows the action text through ActionLog. It then
 * checks for defeat or victory and decides who moves next with HasTurn. After that it either
 * re-enables the buttons or runs EnemyAttack, which loops back into OnEndAction. ResetScript must
 * be called at the start of each combat so that the first turn change is a plain flip.
 */
using UnityEngine;

public class AttackSystem : MonoBehaviour
{
    bool playerTurn =  true;

    public EndGame endGame;
    [SerializeField] GameObject goPowers; 
    [SerializeField] GameObject goActionLog; 
    [SerializeField] StatsEntity statsPlayer; 
    [SerializeField] StatsEntity statsEnemy;
    /// <summary>
    /// Toggles on each HasTurn call, so turn changes alternate between a plain flip and a speed
    /// roll.
    /// </summary>
    bool completedRound = false;

    [SerializeField] AudioManager audiogame;
    

    public void HeroicStrike()
    {
        // Damage is scaled by the target's armor reduction; e.g. damage 12 against armor 10
        // (reduction 1/3) gives 8.
        float totalDMG = statsPlayer.CurrentDamage * (1-statsEnemy.DamageReduction);
        statsEnemy.CurrentHealth -= Mathf.RoundToInt(totalDMG);
        audiogame._audioSource.clip =audiogame.knight_heroic_strike;
        audiogame._audioSource.Play();
        Debug.Log (statsEnemy.DamageReduction);
        Debug.Log (statsPlayer.DamageReduction);
        OnEndAction("Knight attacked the enemy with Heroic Strike");

    }

    public void ShieldBash()
    {
        audiogame._audioSource.clip =audiogame.knight_shield_bash;
        audiogame._audioSource.Play();
        OnEndAction("Knight attacked the enemy with Shield Bash");
    }

    //Cura un 25% de la vida total
    public void DivineBlessing()
    {
        statsPlayer.CurrentHealth += (statsPlayer.TotalHealth)/4;
        audiogame._audioSource.clip =audiogame.knight_divine_blessing;
        audiogame._audioSource.Play();
        OnEndAction("Knight used Divine Blessing");
    }
    //Armadura + 5
    public void HolyStrength()
    {
        statsPlayer.CurrentArmor += 5;
        audiogame._audioSource.clip =audiogame.knight_holy_strenght;
        audiogame._audioSource.Play();
        OnEndAction("Knight used Holy Strength");
    }

    public void Slash()
    {
          float totalDMG = statsPlayer.CurrentDamage * (1-statsEnemy.DamageReduction);
        statsEnemy.CurrentHealth -= Mathf.RoundToInt(totalDMG);
         audiogame._audioSource.clip =audiogame.wolf_slash;
        audiogame._audioSource.Play();
        OnEndAction("Wolf attacked the enemy with Slash");
    }
    // velocidad - y armadura -
    public void DemoralizingHowl()
    {
        // Speed and armor are not clamped, so they can go below zero, which makes DamageReduction
        // negative and raises the damage the enemy takes.
        statsEnemy.CurrentSpeed -= 3;
        statsEnemy.CurrentArmor -= 3;
         audiogame._audioSource.clip =audiogame.wolf_howl;
        audiogame._audioSource.Play();
        OnEndAction("Wolf used Demoralizing Howl");

    }

    public void ViciousBite()
    {
        // Heals a fifth of total health, then deals half the armor-scaled damage; e.g. total
        // health 100 heals 20, and damage 12 against reduction 1/3 deals 4.
        statsPlayer.CurrentHealth += (statsPlayer.TotalHealth)/5;
        float totalDMG = statsPlayer.CurrentDamage * (1-statsEnemy.DamageReduction)*0.5f;
        statsEnemy.CurrentHealth -= Mathf.RoundToInt(totalDMG);
         audiogame._audioSource.clip =audiogame.wolf_bite;
        audiogame._audioSource.Play();
        OnEndAction("Wolf attacked the enemy with Vicious Bite");

    }

    public void DarknessShroud()
    {
         audiogame._audioSource.clip =audiogame.wolf_shroud;
        audiogame._audioSource.Play();
        OnEndAction("Wolf used Darkness Shroud");
    }

    public void EnemyAttack()
    {
        // Same formula as the player's attacks with the roles swapped, and it also ends in
        // OnEndAction.
        float totalDMG = statsEnemy.CurrentDamage *(1- statsPlayer.DamageReduction);
        statsPlayer.CurrentHealth -= Mathf.RoundToInt( totalDMG);
        audiogame._audioSource.clip =audiogame.enemy_atk;
        audiogame._audioSource.Play();
        OnEndAction("Enemy attacked you");

    }

    public void ResetScript()
    {
        playerTurn = true;
        completedRound = false;
    }

    public void HasTurn()
    {
        //Para el primer turno solo cambia 
        if(!completedRound)
        {
            // On the first call after ResetScript this turns the starting true into false, so the
            // enemy acts right after the player's first action.
            playerTurn = !playerTurn;
            completedRound = true;
            return;
        }

        //Para los otros turnos se usa la velocidad mas dado
        int diceSpeedPlayer = Random.Range(1,7); 
        int diceSpeedEnemy = Random.Range(1,7);

        int totalSpeedPlayer = statsPlayer.CurrentSpeed + diceSpeedPlayer; 
        int totalSpeedEnemy = statsEnemy.CurrentSpeed + diceSpeedEnemy; 

        // Ties go to the player; e.g. speed 5 plus roll 2 against speed 4 plus roll 3 is 7 against
        // 7, so the player moves.
        if(totalSpeedPlayer >= totalSpeedEnemy)
            playerTurn = true; 
        else
            playerTurn = false; 

        completedRound = false; 
    }

    

    public void OnEndAction(string nameAction)
    {
        goPowers.SetActive(false);
        goActionLog.SetActive(true);

        // After 1.2 seconds of action text, the callback checks both health values independently,
        // so one round can trigger both Dead and VictoryGame.
        ActionLog.instance.ShowActionLog(nameAction,1.2f, () =>
        { 
            bool endCombat = false; 

            if(statsPlayer.CurrentHealth <= 0)
            {
                endGame.Dead();
                endCombat = true; 
            }

            if(statsEnemy.CurrentHealth <= 0)
            {
                endGame.VictoryGame();
                 audiogame._audioSource.clip =audiogame.dead;
        audiogame._audioSource.Play();
                endCombat = true; 
            }

            if(!endCombat)
            {
                // Decides the next actor, then shows an empty log for 0.7 seconds as a pause
                // before the buttons return or the enemy acts.
                HasTurn();
                ActionLog.instance.ShowActionLog(string.Empty,0.7f,() => 
                {
                    if(playerTurn)
                    {
                        goPowers.SetActive(true);
                        goActionLog.SetActive(false);
                    }
                    else
                    {
                        // Enemy turns need no input and feed back into OnEndAction, so the chain
                        // runs until someone reaches zero health or the player gets a turn.
                        EnemyAttack();
                    }
                }); 
            }
           
           
            
        });
    }
}
