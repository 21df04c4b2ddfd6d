/*
 * Keeps the game clock. When it starts it sets TimeTool.nowTime from the device clock and raises
 * getTime; from then on, every second it moves nowTime on by one second and runs the actions given
 * to AddActionToSecondUpdate. Every action given under one key runs, in the order given, and one
 * that throws is logged without stopping the others.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimerCenter : MonoSingleton<TimerCenter>
{
    public bool getTime;

    private Dictionary<string, Action> secondActions = new Dictionary<string, Action>();
    private float timer;

    protected override void Init()
    {
        TimeTool.nowTime = DateTime.Now;
        getTime = true;
    }

    public void AddActionToSecondUpdate(string key, Action action)
    {
        Action actions;
        secondActions.TryGetValue(key, out actions);
        secondActions[key] = actions + action;
    }

    private void Update()
    {
        timer += Time.deltaTime;
        if (timer < 0.999f)
        {
            return;
        }
        timer -= 1;
        TimeTool.nowTime = TimeTool.nowTime.AddSeconds(1);
        foreach (Action actions in new List<Action>(secondActions.Values))
        {
            foreach (Action action in actions.GetInvocationList())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
