/*
 * Fades the Image on this object by evaluating alphaCurve at the phase, scaled by maxAlpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageAlphaAnimation : BaseAnimation 
{
    private Image image;

    [SerializeField]
    private AnimationCurve alphaCurve;
    
    [SerializeField]
    private float maxAlpha = 1f;
    
    protected override void Init() 
    {
        image = GetComponent<Image>();
        SetAlpha(0);
    }

    protected override void Calculate(float phase)
    {
        SetAlpha(alphaCurve.Evaluate (phase) * maxAlpha);
    }

    protected override void Restart()
    {
        base.Restart();
        // This resets the image to fully transparent rather than to the curve's start value.
        SetAlpha(0);
    }

    private void SetAlpha(float value) 
    {
        CommonMethods.SetAlphaToImage(image, value);
    }

    public void SetMaxAlpha(float value)
    {
        // The new value takes effect on the next Calculate; the current alpha is not updated.
        maxAlpha = value;
    }
}
