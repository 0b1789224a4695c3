/*
 * Stat asset for a character or enemy. Upgrade adds an UpgradePart's flat bonuses first and then
 * applies its multipliers, so a flat gain is multiplied too: health 100 with +20 and ×1.1 becomes
 * 132.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "My Asstes/Stats Asset", fileName = "New Stats Asset")]
public class StatsObject : ScriptableObject
{
    public Sprite picture; 
    public int health; 
    public int armor; 
    public int damage; 
    public int speed; 

    public void Upgrade(UpgradePart upgrade)
    {
        if(upgrade.plusHealth != 0)
        {
            health += upgrade.plusHealth; 
        }

        if(upgrade.plusArmor != 0)
        {
            armor += upgrade.plusArmor; 
        }

        if(upgrade.plusDamage != 0)
        {
            damage += upgrade.plusDamage; 
        }

        if(upgrade.plusSpeed != 0)
        {
            speed += upgrade.plusSpeed; 
        }

        // A multiplier of 0 means no change rather than zeroing the stat; each multiplied stat is
        // rounded to the nearest integer.
        if(upgrade.multiplierHealth != 0)
        {
            float newHealth = health * upgrade.multiplierHealth; 
            health = Mathf.RoundToInt(newHealth); 
        }

        if(upgrade.multiplierArmor != 0)
        {
            float newArmor = armor * upgrade.multiplierArmor; 
            armor = Mathf.RoundToInt(newArmor); 
        }

        if(upgrade.multiplierDamage != 0)
        {
            float newDamage = damage * upgrade.multiplierDamage; 
            damage = Mathf.RoundToInt(newDamage); 
        }

        if(upgrade.multiplierSpeed != 0)
        {
            float newSpeed = speed * upgrade.multiplierSpeed; 
            speed = Mathf.RoundToInt(newSpeed); 
        }
    }
}
