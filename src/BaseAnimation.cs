/*
 * Drives a progress value from 0 toward 1 over duration seconds and passes it each frame to the
 * subclass's Calculate, which applies the visual change. Enabling starts it after an optional
 * delay. StartAnimation resets phase through Restart, which runs the Init hook once. Update then
 * advances phase until it passes 1, and then either restarts for repeat or raises OnAnimationEnd
 * one time.
 */
using System;
using System.Collections;
using UnityEngine;

public abstract class BaseAnimation : MonoBehaviour 
{
    /// <summary>
    /// Both events default to empty delegates so the class can invoke them without a null check.
    /// </summary>
    public System.Action OnAnimationStart = () => { };
    public System.Action OnAnimationEnd = () => { };

    
    public float duration = 1;
    public float delay = 0;
    public bool startOnEnable = true;
    public bool useUnscaledTime = false;
    public bool repeat = false;
    public bool randomizePhaseOnStart = false;
    protected float phase;

    private bool animating;
    private bool initialized;


    private bool wasEndAnimationReported = false;
    private void OnEnable()
    {
        wasEndAnimationReported = false;
        if (startOnEnable)
            StartCoroutine(StartAnim());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        Restart();
    }

    private IEnumerator StartAnim()
    {
        // WaitForSeconds counts scaled time, even when useUnscaledTime is set.
        if (delay>0)
            yield return  new WaitForSeconds(delay);
        StartAnimation();
    }
    
    protected abstract void Calculate(float phase);
    
    public void StartAnimation() 
    {
        wasEndAnimationReported = false;
        Restart();
        animating = true;
        OnAnimationStart();
    }
    
    public void StopAnimation() 
    {
        animating = false;
    }
    
    protected virtual void Restart()
    {
        if (!initialized) 
        {
            Init();
            initialized = true;
        }
        
        if (randomizePhaseOnStart) 
        {
            phase = UnityEngine.Random.Range(0f, 1f);
        }
        else 
        {
            phase = 0;
        }
        
        // Update applies the pose only while the object is active, so an inactive object gets its
        // reset pose here.
        if (!gameObject.activeInHierarchy) 
        {
            Calculate(phase);    
        }
    }

    void Update()
    {
        if (animating) 
        {
            Calculate(phase);
            // Example: duration 2 at 60 fps adds about 0.0083 per frame, so phase passes 1 after
            // roughly 120 frames.
            phase += (useUnscaledTime?Time.unscaledDeltaTime:Time.deltaTime) / duration;
            if (phase > 1) 
            {
                if (repeat) 
                {
                    Restart();
                    // This overrides the random start phase set by Restart, so randomization
                    // affects only the first cycle.
                    phase = 0;
                }
                else if (!wasEndAnimationReported)
                {
                    OnAnimationEnd();
                    wasEndAnimationReported = true;
                }
            }
        }
    }
    
    protected virtual void Init() 
    {
        
    }
}
