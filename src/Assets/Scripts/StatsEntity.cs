/*
 * Holds one combatant's live stats for a fight and mirrors every change onto its picture, health
 * bar and stat displays. The Set methods start a fight by storing totals and current values
 * together and resetting the displays. AttackSystem changes the Current properties during combat.
 * DamageReduction is derived from current armor and used by every attack formula.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsEntity : MonoBehaviour
{
    [SerializeField] Image imgPicture; 

    [SerializeField] HealthBarDisplay healthBarDisplay; 
    [SerializeField] StatDisplayer sdArmor;
    [SerializeField] StatDisplayer sdDamage;
    [SerializeField] StatDisplayer sdSpeed;

    public int TotalHealth { get; private set; }
    int currentHealth;
    public int CurrentHealth 
    {
        get
        {
            return currentHealth;
        }
        set
        {
            currentHealth = value;
            // Clamped to 0 through TotalHealth, so heals cap at full; e.g. total 100 at 90 plus 25
            // stays 100. AttackSystem checks for zero.
            currentHealth = Mathf.Clamp(currentHealth,0,TotalHealth);
            healthBarDisplay.SetAmount(currentHealth);
        }
    }

    public int TotalArmor { get; private set; }
    int currentArmor;
    public int CurrentArmor 
    {
        get
        {
            return currentArmor;
        }
        set
        {
            // Armor and speed have no clamp and may go negative.
            sdArmor.SetAmount(value);
            currentArmor = value;
        }
    }

    public int TotalDamage { get; private set; }
    int currentDamage;
     public int CurrentDamage 
    {
        get
        {
            return currentDamage;
        }
        set
        {
            currentDamage = value;
            // Damage stays between 1 and 10000.
            currentDamage=Mathf.Clamp(currentDamage, 1,10000);
            sdDamage.SetAmount(currentDamage);
        }
    }

    public int TotalSpeed { get; private set; }
    int currentSpeed;
     public int CurrentSpeed 
    {
        get
        {
            return currentSpeed;
        }
        set
        {
            sdSpeed.SetAmount(value);
            currentSpeed = value;
        }
    }





    public float DamageReduction
    {
        get
        {
            // Equals armor/(20+|armor|): armor 10 gives 1/3, and armor -10 gives -1/3, raising
            // incoming damage by a third; the result stays strictly between -1 and 1.
            return 0.05f * CurrentArmor / (1 + 0.05f * Mathf.Abs(CurrentArmor));
        }
    }

    public void SetHealth(int amount)
    {
        TotalHealth = amount;
        // Writes the backing field directly, skipping the clamp and SetAmount, and resets the
        // display to this starting value instead.
        currentHealth = amount;
        healthBarDisplay.SetOriginalAmount(amount);
    }

    public void SetArmor(int amount)
    {
        TotalArmor = amount;
        currentArmor = amount;
        sdArmor.SetOriginalAmount(amount);
    }

    public void SetDamage(int amount)
    {
        TotalDamage = amount;
        currentDamage = amount;
        sdDamage.SetOriginalAmount(amount);
    }

    public void SetSpeed(int amount)
    {
        TotalSpeed = amount;
        currentSpeed = amount;
        sdSpeed.SetOriginalAmount(amount);
    }

    public void SetPicture(Sprite spr)
    {
        imgPicture.sprite = spr; 
    }
}
