/*
 * After a victory, picks one random upgrade from each list and shows one on the wolf card and one
 * on the knight card, each listing effects for both characters. Clicking a card applies both parts
 * to GameManager's runtime wolf and knight, locks the cards and fades into the next combat.
 */
using UnityEngine;

public class UpGradeSystem : MonoBehaviour
{
    public CanvasGroup canvasGroup;   //para que no lo toquen antes de la animacion
    public Card cardWolf; 
    public Card cardKnight; 

    public UpgradeObject[] forWolf;
    public UpgradeObject[] forKnight;

    UpgradeObject upgradeWolf;
    UpgradeObject upgradeKnight;

    public void EnterToSelect()
    {
        canvasGroup.interactable = true; 
        // Integer Random.Range excludes the upper bound; an empty list would make the lookup
        // throw.
        int randomToWolf = Random.Range(0,forWolf.Length);
        int randomToKnight = Random.Range(0,forKnight.Length);

        upgradeWolf = forWolf[randomToWolf]; 
        upgradeKnight = forKnight[randomToKnight]; 

        cardWolf.SetInfoCard(upgradeWolf.GetWolfInfo(),upgradeWolf.GetKnightInfo());
        cardKnight.SetInfoCard(upgradeKnight.GetWolfInfo(),upgradeKnight.GetKnightInfo());
    }


    public void OnClick_Card_Wolf()
    {
        GameManager.instance.currentWolf.Upgrade(upgradeWolf.wolf);
        GameManager.instance.currentKnight.Upgrade(upgradeWolf.knight);

        OnSelected();
    }

    public void OnClick_Card_Knight()
    {
        GameManager.instance.currentWolf.Upgrade(upgradeKnight.wolf);
        GameManager.instance.currentKnight.Upgrade(upgradeKnight.knight);
        OnSelected();
    }

    public void OnSelected()
    {
        // Locks the cards so a second click during the one-second fade cannot apply another
        // upgrade.
        canvasGroup.interactable = false; 
        GameManager.instance.blackPanel.StartFade(1,true,() =>
        {
            GameManager.instance.StartCombat();
            GameManager.instance.blackPanel.StartFade(1,false);
        });
    }
}
