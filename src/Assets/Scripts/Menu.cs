/*
 * Main menu buttons: Play hands off to GameManager, and Exit quits the application.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public void OnClick_Play()
    {
        GameManager.instance.GoGamePlay(); 
    }

    public void OnClick_Exit()
    {
        Application.Quit(); 
    }
}
