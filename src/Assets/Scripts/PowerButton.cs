/*
 * Fills the shared power panel with this button's name, description and effect text when the
 * pointer enters; the text stays until another button replaces it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PowerButton : MonoBehaviour, IPointerEnterHandler
{
    [SerializeField] string powerName; 
    [SerializeField] string powerDescription;
    [SerializeField] string powerDoes;

    public void OnPointerEnter(PointerEventData eventData)
    {
        PowersDisplay.instance.SetDescription(powerName, powerDescription,powerDoes);
    }
}
