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
        Color originColor = Color.white;

        if(originAmount != _amount)
        {
            if(originAmount < _amount)
            {
                originColor = Color.green;
            }
            else
            {
                originColor = Color.red;
            }
        }

        txtAmount.color = originColor;
        txtAmount.text = _amount.ToString();

    } 
}
