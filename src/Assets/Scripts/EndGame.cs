/*
 * Shows the end-of-combat screen with either the victory or the death panel, and returns to the
 * main menu through a fade. Victory also makes UpGradeSystem roll new upgrade cards, and picking
 * one starts the next combat.
 */
using UnityEngine;

public class EndGame : MonoBehaviour
{
    public UpGradeSystem upGradeSystem;  
    public GameObject goDeathPanel; 
    public GameObject goVitoryPanel; 
    public GameObject goGamePlay; 
    public GameObject goMainMenu; 

    public void VictoryGame()
    {
        gameObject.SetActive(true);
        upGradeSystem.EnterToSelect();

        //panales de derrota y victoria
        goVitoryPanel.SetActive(true);
        goDeathPanel.SetActive(false);
    }

    public void Dead()
    {
        gameObject.SetActive(true);
        //panales de derrota y victoria
        goDeathPanel.SetActive(true);
        goVitoryPanel.SetActive(false);
    }

    public void OnClick_BackMenu()
    {
        // Fades to black over 1.3 seconds, swaps the panels while the screen is covered, then
        // fades back in.
        GameManager.instance.blackPanel.StartFade(1.3f,true,() =>
        {
            gameObject.SetActive(false); 
            goGamePlay.SetActive(false); 
            goMainMenu.SetActive(true); 
            GameManager.instance.blackPanel.StartFade(1.3f,false); 
        });
    }
}
