/*
 * Shared helpers: static fields that last for the whole run, a list shuffle, a random number that
 * avoids one value, and coroutines that scale or fade objects over a given number of seconds.
 * Callers must run the coroutines with StartCoroutine; they advance once per frame using
 * Time.deltaTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class StaticMethods 
{

    public static Vector3 LastMenuPos = Vector3.zero;

    public static int MojkaNumber = 0;

    public static bool Firsttime = false;

    /// <summary>
    /// Shuffles in place: each position i swaps with a random index from i to the end, itself
    /// included.
    /// </summary>
    public static void Shuffle<T> (this IList<T> list)
    {
        for (int i = 0; i < list.Count; i++) {
            int j = Random.Range (i, list.Count);
            T swapStorage = list [j];
            list [j] = list [i];
            list [i] = swapStorage;
        }
    }



    /// <summary>
    /// Draws again until the value differs from excluded; max is exclusive. The range must hold
    /// some other value, since for (3, 4, 3) the loop keeps going.
    /// </summary>
    public static int RandomBeside(int min, int max, int excluded)
    {
        int number = excluded;

        while(number == excluded)
        {
            number = Random.Range(min,max);
        }
        return number;
    }

    public static IEnumerator FadeToy(Transform thisTransform, float seconds, bool dirFade)
    {
        Vector3 startScale = thisTransform.localScale;
        Vector3 endScale = Vector3.zero;
        Color startColor = new Color(1f,1f,1f,1f);
        Color endColor = new Color(1f,1f,1f,0);
        // seconds must be nonzero; rate turns elapsed time into the 0-to-1 progress t.
        float rate = 1f/seconds;

        // With true, the object grows from zero scale and full transparency to its starting scale
        // and opaque white; with false, only the scale shrinks to zero and the color stays as it
        // was.
        if(dirFade)
        {
            float t = 0f;
            while(t < 1f)
            {
                t+= Time.deltaTime*rate;
                thisTransform.localScale = Vector3.Lerp(endScale,startScale,t);
                thisTransform.GetComponent<Renderer>().material.color  = Color.Lerp(endColor,startColor,t);
                yield return null;
            }
        }
        else
        {
            float t = 1f;
            while(t > 0f)
            {
                t-= Time.deltaTime*rate;
                thisTransform.localScale = Vector3.Lerp(endScale,startScale,t);
                yield return null;
            }
        }
    }

    public static IEnumerator FadeSprite(SpriteRenderer thisSprite, float seconds, bool dirFade)
    {
        Color startColor = new Color(1f,1f,1f,1f);
        Color endColor = new Color(1f,1f,1f,0);
        float rate = 1f/seconds;

        // With true, the sprite fades from transparent to opaque white; with false, the reverse
        // happens. Either way its tint is replaced by white.
        if(dirFade)
        {
            float t = 0f;
            while(t < 1f)
            {
                t+= Time.deltaTime*rate;
                thisSprite.color  = Color.Lerp(endColor,startColor,t);
                yield return null;
            }
        }
        else
        {
            float t = 1f;
            while(t > 0f)
            {
                t-= Time.deltaTime*rate;
                thisSprite.color = Color.Lerp(endColor,startColor,t);
                yield return null;
            }   
        }
    }

    public static IEnumerator BlinkToy(Transform thisTransform, float seconds, bool dirFade)
    {
        // For the first 30 percent of the time the object shrinks from its starting scale toward
        // 0.3 of it, then grows back to the starting scale; with dirFade false nothing happens.
        Vector3 startScale = thisTransform.localScale*0.3f;
        Vector3 endScale = thisTransform.localScale*1f;
        float rate = 1f/seconds;
        
        if(dirFade)
        {
            float t = 0f;
            while(t < 0.3f)
            {
                t+= Time.deltaTime*rate;
                thisTransform.localScale = Vector3.Lerp(endScale,startScale,t);
                
                yield return null;
            }
            while(t < 1f)
            {
                t+= Time.deltaTime*rate;
                thisTransform.localScale = Vector3.Lerp(startScale,endScale,t);
                
                yield return null;
            }
        }
    }
}
