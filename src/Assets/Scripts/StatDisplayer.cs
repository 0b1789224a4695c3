/*
 * Shows one stat number, colored against the value set by SetOriginalAmount: green when higher,
 * red when lower, white when equal.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatDisplayer : MonoBehaviour
{
    [SerializeField] Text txtAmount;
    int originAmount;

    public void SetOriginalAmount(int _originAmount)
    {
        originAmount = _originAmount;
        txtAmount.text = originAmount.ToString();
        txtAmount.color = Color.white;
    }

    public void SetAmount(int _amount)
    {
        Color amountColor = Color.white;

        // E.g. origin 5 and a value of 2 after a howl shows a red 2.
        if(originAmount != _amount)
        {
            if(originAmount < _amount)
            {
                amountColor = Color.green;
            }
            else
            {
                amountColor = Color.red;
            }
        }

        txtAmount.color = amountColor;
        txtAmount.text = _amount.ToString();

    } 
}
