/*
 * Run with StartCoroutine, it waits the given seconds, then invokes the callback once.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Helper
{
    public class WaitActionTimeHelper
    {
        public static IEnumerator deferredInvoke(float seconds,Action action)
        {
            // Counts scaled game time, so a zero Time.timeScale postpones the callback.
            yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
