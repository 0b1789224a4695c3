/*
 * Fades a CanvasGroup to or from black over a given time and runs an optional callback at the end;
 * alpha rises from 0 to 1 toward black and falls from 1 to 0 otherwise.
 */
using System;
using UnityEngine;

public class Transition : MonoBehaviour
{
    [SerializeField] CanvasGroup canvasGroup;

    float timeFade;
    float currentTimeFade;
    Action onFinishFade;
    bool isActive;
    bool toBlack;

    private void Update()
    {
        if(!isActive)
            return;

        currentTimeFade += Time.deltaTime;
        float t = currentTimeFade / timeFade;

        if(toBlack)
        {
            canvasGroup.alpha = t;
        }
        else
        {
            canvasGroup.alpha = 1 - t;
        }

        if (currentTimeFade >= timeFade)
        {
            // Stopped before the callback so it can start the reverse fade, as GameManager and
            // EndGame do.
            isActive = false;
            onFinishFade?.Invoke();
        }
    }

    public void StartFade(float _timeFade, bool _toBlack,Action _onFinishFade = null)
    {
        currentTimeFade = 0;
        timeFade = _timeFade;
        onFinishFade = _onFinishFade;

        toBlack= _toBlack;
        isActive = true;
    }
}
