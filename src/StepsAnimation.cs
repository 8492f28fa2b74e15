using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an animation as a number of equal steps over time, then its finish callback.
/// </summary>
public class StepsAnimation : MonoBehaviour
{
    /// <summary>
    /// Calls update steps times, one every seconds, the first straight away, then finish.
    /// </summary>
    public void animate(Action update, Action finish, int steps, float seconds)
    {
        this.StartCoroutine(this.Animate(update, finish, steps, seconds));
    }

    private IEnumerator Animate(Action update, Action finish, int steps, float seconds)
    {
        for (int i = 0; i < steps; i++)
        {
            update();
            yield return new WaitForSeconds(seconds);
        }
        finish();
    }
}
