/*
 * An upgrade card that shows one effect text for the wolf and one for the knight, and grows to 1.2
 * times its size while the pointer is over it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Card : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] UnityEngine.UI.Text txtWolf;
    [SerializeField] UnityEngine.UI.Text txtKnight;

    public void SetInfoCard(string wolf, string knight)
    {
        txtWolf.text = wolf;
        txtKnight.text = knight;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.localScale = Vector3.one * 1.2f; 
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = Vector3.one;
    }
}
