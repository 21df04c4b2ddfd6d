/*
 * Keeps the game clock. When it starts it sets TimeTool.nowTime from the device clock and raises
 * getTime; from then on, every second it moves nowTime on by one second and runs the actions given
 * to AddActionToSecondUpdate. Every action given under one key runs, in the order given. An action
 * whose object is destroyed (with its scene) is dropped instead of run, and a key left with no
 * action is removed.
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
        foreach (string key in new List<string>(secondActions.Keys))
        {
            foreach (Action action in secondActions[key].GetInvocationList())
            {
                if (action.Target is UnityEngine.Object target && target == null)
                {
                    secondActions[key] -= action;
                }
                else
                {
                    action();
                }
            }
            if (secondActions[key] == null)
            {
                secondActions.Remove(key);
            }
        }
    }
}
