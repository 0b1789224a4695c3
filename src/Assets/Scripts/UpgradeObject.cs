/*
 * Upgrade asset with a separate UpgradePart for the wolf and the knight, each turned into card
 * text by GetInfo. In UpgradePart a zero field means no change: flat bonuses are added and
 * multipliers scale the stat as in StatsObject.Upgrade.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "My Asstes/Upgrade Asset", fileName = "New Upgrade Asset")]
public class UpgradeObject : ScriptableObject
{
    public UpgradePart wolf; 
    public UpgradePart knight; 

    public string GetWolfInfo()
    {
        return wolf.GetInfo(); 
    }

    public string GetKnightInfo()
    {
        return knight.GetInfo(); 
    }
}

[Serializable]
public struct UpgradePart
{
    [Header("For Plus Stats")]
    public int plusHealth; 
    public int plusDamage; 
    public int plusArmor; 
    public int plusSpeed; 

    [Header("For Multiplier Stats")]
    public float multiplierHealth; 
    public float multiplierDamage; 
    public float multiplierArmor; 
    public float multiplierSpeed; 

    public string GetInfo()
    {
        // Builds one line per nonzero field: flat bonuses first in health, damage, armor, speed
        // order, then multipliers in the same order; all zero gives an empty string.
        List<string> infos = new List<string>(); 

        //Plus
        if(plusHealth != 0)
        {
            // Flat values print without a plus sign, so 5 shows as "5 Health" and -5 as "-5
            // Health".
            infos.Add($"{plusHealth.ToString()} Health"); 
        }
        if(plusDamage != 0)
        {
            infos.Add($"{plusDamage.ToString() } Damage");
        }
        if(plusArmor != 0)
        {
            infos.Add(plusArmor.ToString()  + " Armor");
        }
        if(plusSpeed != 0)
        {
            infos.Add(plusSpeed.ToString() + " Speed");
        }

        //Multipliers

        if(multiplierHealth != 0)
        {
            // Turns the factor into a percent change: 1.25 gives +25% and 0.8 gives -20%.
            float number = (multiplierHealth * 100) - 100;
            int absNumber = Mathf.RoundToInt(Mathf.Abs(number));
            // The sign comes from the unrounded value and the magnitude is rounded, so 1.1,
            // slightly off in float, still shows +10%.
            string n = number > 0? "+" + absNumber.ToString() : "-" + absNumber.ToString();
            infos.Add(n + "% Health");
        }
        if(multiplierDamage != 0)
        {
           float number = (multiplierDamage * 100) - 100;
            int absNumber = Mathf.RoundToInt(Mathf.Abs(number));
            string n = number > 0? "+" + absNumber.ToString() : "-" + absNumber.ToString();
            infos.Add(n + "% Damage");
        }
        if(multiplierArmor != 0)
        {
              float number = (multiplierArmor * 100) - 100;
            int absNumber = Mathf.RoundToInt(Mathf.Abs(number));
            string n = number > 0? "+" + absNumber.ToString() : "-" + absNumber.ToString();
            infos.Add(n + "% Armor");
        }
        if(multiplierSpeed != 0)
        {
           float number = (multiplierSpeed * 100) - 100;
            int absNumber = Mathf.RoundToInt(Mathf.Abs(number));
            string n = number > 0? "+" + absNumber.ToString() : "-" + absNumber.ToString();
            infos.Add(n + "% Speed");
        }

        //Stats to String
        string stringText = string.Empty;
        for (int i = 0; i < infos.Count; i++)
        {
            // Every line ends with a newline, including the last.
            stringText += infos[i] + Environment.NewLine; 
        }

        return stringText; 
    }
}
