/*
 * Waits delaySeconds of scaled game time, then calls the action once.
 */
using System;
using System.Collections;
using UnityEngine;

public class GeneralUtil
{
    //延时执行，配合 StartCoroutine 使用
    public static IEnumerator DelayToInvokeDo(Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }
}
