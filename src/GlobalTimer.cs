/*
 * Runs an action once after delay seconds, or every delay seconds when isLoop is true. It lives on
 * its own object kept across scenes, created on first use.
 */
using System;
using System.Collections;
using UnityEngine;

public class GlobalTimer : MonoSingleton<GlobalTimer>
{
    public void AddTimer(float delay, Action action, bool isLoop = false)
    {
        StartCoroutine(RunTimer(delay, action, isLoop));
    }

    private IEnumerator RunTimer(float delay, Action action, bool isLoop)
    {
        do
        {
            yield return new WaitForSeconds(delay);
            action();
        } while (isLoop);
    }
}
