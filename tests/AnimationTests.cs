/*
 * Exercises the animation components on objects built in the test or on the start screen. Anim
 * builds its object inactive so a curve can be put in the private curve field before the component
 * is enabled. Engine.Run and Engine.Frame then advance time, and the tests read the resulting
 * alpha, light or position values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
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
        // Activated only after the curve field and end handler are set; a CanvasGroup is read back
        // below although the test never adds one.
        go.SetActive(true);

        Engine.Run(1.2f);

        Assert.Equal(1f, go.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(1, ends);
    }

    /// <summary>
    /// Throws if no object has the name, since First has no default.
    /// </summary>
    static GameObject Obj(string n) { return Object.FindObjectsOfType<Transform>().First(t => t.name == n).gameObject; }

    static T Anim<T>(string curve, float a, float b) where T : BaseAnimation
    {
        var go = new GameObject("A");
        go.SetActive(false);
        var anim = go.AddComponent<T>();
        Engine.SetField(anim, curve, new AnimationCurve(new Keyframe(0, a), new Keyframe(1, b)));
        return anim;
    }

    [Fact]
    public void StartScreenAndPoliceCarAnimate()
    {
        GameScenes.Start();
        Assert.Equal(0.5f, Obj("Logo").GetComponent<Image>().color.a);
        Assert.Equal(0f, Obj("BlueLight").GetComponent<Light>().intensity);
        Assert.Equal(2f, Obj("RedLight").GetComponent<Light>().intensity);
        Assert.Equal(1.5f, Obj("RedLight").transform.localScale.y);
        Engine.Run(1.3f);
        Assert.Equal(1f, Obj("Buttons").GetComponent<CanvasGroup>().alpha);
        Vector3 road = Obj("Road").transform.position;
        Assert.Equal((960f, 0f), (road.x, road.y));
    }

    [Fact]
    public void DelayedStartWaitsAndDisablingCancelsItAndResetsPhase()
    {
        var a = Anim<CanvasGroupAlphaAnimation>("alphaCurve", 0.2f, 1);
        a.delay = 0.5f;
        Engine.SetField(a, "maxAlpha", 0.5f);
        int starts = 0;
        a.OnAnimationStart += () => starts++;
        GameObject go = a.gameObject;
        go.SetActive(true);
        Engine.Run(0.3f);
        // Disabling and re-enabling restarts the 0.5 s delay: 0.3 s later nothing has started, and
        // by 0.6 s it has.
        a.enabled = false;
        a.enabled = true;
        Engine.Run(0.3f);
        Assert.Equal(0, starts);
        Engine.Run(0.3f);
        Assert.Equal(1, starts);
        Engine.Run(0.5f);
        go.SetActive(false);
        // Deactivating sets the alpha back to the curve start times maxAlpha: 0.2 × 0.5 = 0.1.
        Assert.Equal(0.1f, go.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void RepeatingStartsOverOnItsAxisOnly()
    {
        var a = Anim<CanvasPositionAnimation>("yPosition", 0, 0.5f);
        Engine.SetField(a, "yAnimation", true);
        Engine.SetField(a, "useLocalPosition", true);
        a.repeat = true;
        int ends = 0;
        a.OnAnimationEnd += () => ends++;
        Transform t = a.transform;
        // The parent is moved so that x staying at 1 shows the local position is animated; repeat
        // keeps the end event from firing within 1.5 s.
        t.parent = new GameObject("P") { transform = { position = new Vector3(100, 200, 300) } }.transform;
        t.localPosition = new Vector3(1, 2, 3);
        a.gameObject.SetActive(true);
        Engine.Run(1.5f);
        Assert.Equal((1f, 3f, 0), (t.localPosition.x, t.localPosition.z, ends));
        Assert.InRange(t.localPosition.y, 250, 290);
    }

    [Fact]
    public void UnscaledTimeRunsWhileTimeScaleIsZero()
    {
        var a = Anim<ImageAlphaAnimation>("alphaCurve", 0, 1);
        Image image = a.gameObject.AddComponent<Image>();
        a.useUnscaledTime = true;
        Time.timeScale = 0;
        a.gameObject.SetActive(true);
        Engine.Run(0.5f);
        Assert.InRange(image.color.a, 0.4f, 0.5f);
        // The new max alpha shows only on the next frame, roughly halving the alpha.
        a.SetMaxAlpha(0.5f);
        Assert.InRange(image.color.a, 0.4f, 0.5f);
        Engine.Frame(0.1f);
        Assert.InRange(image.color.a, 0.2f, 0.25f);
    }
}
