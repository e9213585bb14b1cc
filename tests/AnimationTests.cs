using UnityEngine;
using Xunit;

public class AnimationTests : GameTest
{
    [Fact]
    public void CanvasGroupAnimationReachesItsEndAndReportsIt()
    {
        var go = new GameObject("Panel");
        go.SetActive(false);
        var animation = go.AddComponent<CanvasGroupAlphaAnimation>();
        Engine.SetField(animation, "alphaCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
        int ends = 0;
        animation.OnAnimationEnd += () => ends++;
        go.SetActive(true);

        Engine.Run(1.2f);

        Assert.Equal(1f, go.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(1, ends);
    }
}
