/*
 * Draws a health bar with a main fill that jumps to the new value and a white fill behind it that
 * drains each frame until it catches up, plus a current-over-total text. SetOriginalAmount sets
 * the total and fills the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarDisplay : MonoBehaviour
{
    [SerializeField] Image imgFill;
    [SerializeField] Text txtAmount;

    [SerializeField] Image imgWhiteFill;
    [SerializeField] float fillspeed = 0.0005f;

    private int originAmount = 100;

    [SerializeField] bool curar ;
    [SerializeField] float animAmount;

    public void SetOriginalAmount(int _originAmount)
    {
        originAmount = _originAmount;
        txtAmount.text = originAmount.ToString() + " / " + originAmount.ToString();
        imgFill.fillAmount = 1;
    }

    public void SetAmount(int _amount)
    {
        txtAmount.text = _amount.ToString() + " / " + originAmount.ToString();
        // Fraction of the total; e.g. 45 of 60 gives 0.75.
        animAmount = (float)_amount / originAmount;
        if (animAmount != imgFill.fillAmount)
        {
            curar =false;
             imgFill.fillAmount =animAmount;
        }
      
    }


    public void HealthbarAnimation()
    {
        if(!curar)
        {
            // Drains per frame, not per second; at 0.0005 a drop from 1.0 to 0.5 takes about 990
            // frames before the snap.
            imgWhiteFill.fillAmount -= fillspeed; 

            // After healing the difference is negative, which also passes this test, so the white
            // fill jumps up to the main fill at once.
            if(imgWhiteFill.fillAmount - imgFill.fillAmount <= 0.005f)
            {
                imgWhiteFill.fillAmount = imgFill.fillAmount;
            }

            
        }

       
       
    }

    public void Update()
    {
         HealthbarAnimation(); 
    }

   
}
