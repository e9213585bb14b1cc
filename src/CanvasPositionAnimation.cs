/*
 * Moves the transform, in local or world space, by evaluating one curve per enabled axis. The x
 * and y curve values are fractions of the screen size, while the z value is used as is.
 */
using UnityEngine;

public class CanvasPositionAnimation : BaseAnimation 
{

    [SerializeField]
    private bool xAnimation;
    [SerializeField]
    private bool yAnimation;
    [SerializeField]
    private bool zAnimation;

    [SerializeField]
    private AnimationCurve xPosition;
    [SerializeField]
    private AnimationCurve yPosition;
    [SerializeField]
    private AnimationCurve zPosition;

    [SerializeField]
    private bool useLocalPosition;

    protected override void Calculate(float phase)
    {
        // Axes left disabled keep their current coordinate.
        var position = useLocalPosition
            ? transform.localPosition
            : transform.position;

        
        if (xAnimation)
        {
            // Example: a curve value of 0.5 on a 1920-pixel-wide screen gives x 960.
            position.x = xPosition.Evaluate(phase)* Screen.width;
        }
        
        if (yAnimation)
        {
            position.y = yPosition.Evaluate(phase)* Screen.height;
        }
        
        if (zAnimation)
        {
            position.z = zPosition.Evaluate(phase);
        }
        
        if (useLocalPosition)
            transform.localPosition = position;
        else
            transform.position = position;
        
    }
}
