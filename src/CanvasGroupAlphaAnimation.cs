/*
 * Fades the required CanvasGroup by evaluating alphaCurve at the phase and scaling the result by
 * maxAlpha.
 */
using UnityEngine;

[RequireComponent(typeof (CanvasGroup))]
public class CanvasGroupAlphaAnimation : BaseAnimation 
{
    private CanvasGroup canvasGroup;

    [SerializeField]
    private AnimationCurve alphaCurve;
    
    [SerializeField]
    private float maxAlpha = 1f;
    
    protected override void Init() 
    {
        canvasGroup = GetComponent<CanvasGroup>();
        Calculate(0);
    }

    protected override void Calculate(float phase)
    {
        SetAlpha(alphaCurve.Evaluate (phase) * maxAlpha);
    }
    
    
    protected override void Restart()
    {
        base.Restart();
        // This runs after base.Restart, whose lazy Init sets canvasGroup, and shows the curve's
        // phase-0 alpha even when the phase was randomized.
        Calculate(0);
    }

    private void SetAlpha(float value) 
    {
        canvasGroup.alpha = value;
    }
}
