/*
 * Shows a timed line of action text and, once the set time has passed, runs a callback once. Awake
 * publishes the single instance, and each new ShowActionLog call replaces the text, duration and
 * pending callback of the one before.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ActionLog : MonoBehaviour
{
    public static ActionLog instance;

    [SerializeField] Text txtActionName;
    float timeLog = 1.2f;
    float currentTime;
    Action onFinish;
    bool isActive; 

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (!isActive)
            return;

        currentTime +=  Time.deltaTime ; 
        if(currentTime >= timeLog)
        {
            // Switched off before invoking, so a callback that calls ShowActionLog again starts a
            // fresh timer instead of being switched off afterwards.
            isActive = false;
            onFinish?.Invoke();
        }
    }

    public void ShowActionLog(string actionName,float _timeLog,Action _onFinish)
    {
        txtActionName.text = actionName;
        timeLog = _timeLog;
        onFinish = _onFinish;
        currentTime = 0;
        isActive = true;
    }

    public void Clear()
    {
        txtActionName.text = string.Empty;
    }
}
