using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Screen fades. The black overlay is this object's CanvasGroup: alpha 1 is fully black. All
/// waits and fades run in scaled time; null callbacks are skipped.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class GlobalFader : Singleton<GlobalFader>
{
    private const float FADE_DURATION = 0.3f;

    private CanvasGroup Overlay { get { return GetComponent<CanvasGroup>(); } }

    /// <summary>
    /// Overlay 0 -> 1, then onFullyBlack.
    /// </summary>
    public void FadeIn(Action onFullyBlack)
    {
        StartCoroutine(MoveAlpha(Overlay, 0f, 1f, FADE_DURATION, 0f, null, 0f, onFullyBlack));
    }

    /// <summary>
    /// Waits initialWait, calls onStart, overlay 1 -> 0 over duration, then onEnd.
    /// </summary>
    public void FadeOut(Action onStart, Action onEnd, float duration, float initialWait)
    {
        StartCoroutine(MoveAlpha(Overlay, 1f, 0f, duration, initialWait, onStart, 0f, onEnd));
    }

    /// <summary>
    /// Waits initialWait, fades to black, calls onFullyBlack, waits outMiddleWait, fades back, then
    /// calls onEnd.
    /// </summary>
    public void Fade(Action onFullyBlack, Action onEnd, float outMiddleWait = 0.1f, float initialWait = 0f)
    {
        StartCoroutine(FadeThroughBlack(onFullyBlack, onEnd, outMiddleWait, initialWait));
    }

    /// <summary>
    /// Waits initialWait, calls onFadeStart, waits midOperationWait, moves group.alpha from -> to,
    /// then calls onEnd.
    /// </summary>
    public void Fade(CanvasGroup group, float from, float to, Action onFadeStart, Action onEnd, float initialWait, float midOperationWait)
    {
        StartCoroutine(MoveAlpha(group, from, to, FADE_DURATION, initialWait, onFadeStart, midOperationWait, onEnd));
    }

    private IEnumerator FadeThroughBlack(Action onFullyBlack, Action onEnd, float outMiddleWait, float initialWait)
    {
        yield return StartCoroutine(MoveAlpha(Overlay, 0f, 1f, FADE_DURATION, initialWait, null, 0f, onFullyBlack));
        yield return StartCoroutine(MoveAlpha(Overlay, 1f, 0f, FADE_DURATION, outMiddleWait, null, 0f, onEnd));
    }

    /// <summary>
    /// The one fade: waits, calls onStart, waits, moves the group's alpha from -> to over duration,
    /// then calls onEnd. A wait of zero takes no frame.
    /// </summary>
    private IEnumerator MoveAlpha(CanvasGroup group, float from, float to, float duration, float initialWait, Action onStart, float midWait, Action onEnd)
    {
        if (initialWait > 0f)
        {
            yield return new WaitForSeconds(initialWait);
        }

        onStart?.Invoke();

        if (midWait > 0f)
        {
            yield return new WaitForSeconds(midWait);
        }

        for (float elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime)
        {
            group.alpha = Mathf.Lerp(from, to, elapsed / duration);
            yield return null;
        }

        group.alpha = to;

        onEnd?.Invoke();
    }
}
