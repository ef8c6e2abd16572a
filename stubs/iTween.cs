// Stand-in for the iTween tweening library: ValueTo only, with the eases the game names. The tween
// is a script on its target, so it runs on the scaled clock and dies with its object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInCubic,
        easeInOutExpo
    }

    private Hashtable args;
    private float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    /// <summary>Sends the eased value between "from" and "to" to "onupdate" on "onupdatetarget" each frame for "time" seconds.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().args = args;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(1f, elapsed / (float)args["time"]);
        float from = (float)args["from"];
        float value = t >= 1f ? (float)args["to"] : from + ((float)args["to"] - from) * Ease((EaseType)args["easetype"], t);
        ((GameObject)args["onupdatetarget"]).SendMessage((string)args["onupdate"], value);
        if (t >= 1f)
        {
            Destroy(this);
        }
    }

    private static float Ease(EaseType ease, float t)
    {
        if (ease == EaseType.easeInCubic)
        {
            return t * t * t;
        }
        if (t <= 0f)
        {
            return 0f;
        }
        return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
    }
}
