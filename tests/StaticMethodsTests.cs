/*
 * Checks StaticMethods helpers directly. Shuffling two items over 20 runs must produce both
 * orders. The FadeToy and FadeSprite coroutines, stepped by hand, must end at zero scale and zero
 * alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StaticMethodsTests : Play
{
    [Fact]
    public void ShuffleCanLeaveTwoItemsInPlace()
    {
        var orders = new HashSet<string>();
        for (int i = 0; i < 20; i++)
        {
            var items = new List<int> { 0, 1 };
            items.Shuffle();
            orders.Add(string.Join(",", items));
        }
        Assert.Equal(2, orders.Count);
    }

    [Fact]
    public void FadingOutEndsShrunkAndTransparent()
    {
        Run("wait 0.1");
        var toy = new GameObject("Toy", typeof(SpriteRenderer));
        IEnumerator shrink = StaticMethods.FadeToy(toy.transform, 0.5f, false), fade = StaticMethods.FadeSprite(toy.GetComponent<SpriteRenderer>(), 0.5f, false);
        // The non-short-circuit | advances both enumerators on every pass until both are done.
        while (shrink.MoveNext() | fade.MoveNext()) { }
        Assert.Equal(Vector3.zero, toy.transform.localScale);
        Assert.Equal(0, toy.GetComponent<SpriteRenderer>().color.a);
    }
}
