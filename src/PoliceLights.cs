/*
 * Pulses two groups of lights from one curve, driving each renderer's scale and its Light's
 * intensity, with the red group offset by half a cycle.
 */
using UnityEngine;

public class PoliceLights : BaseAnimation
{
	[SerializeField] private MeshRenderer[] blueLights;
	[SerializeField] private MeshRenderer[] redLights;
	
	[SerializeField] private AnimationCurve alphaCurve;
	[SerializeField] private float maxLightsScale = 1.5f;
	
	protected override void Calculate(float phase)
	{
		var curveValue = alphaCurve.Evaluate(phase);
		// With the half-cycle offset, phase 0.7 evaluates at 1.2, so the curve's wrap mode decides
		// values past 1.
		var otherPhase = phase + 0.5f;
		var curveValue2 = alphaCurve.Evaluate(otherPhase);
		
		SetLights(curveValue, blueLights);
		SetLights(curveValue2, redLights);
	}

	private void SetLights(float curveValue, MeshRenderer[] lights)
	{
		foreach (var meshRenderer in lights)
		{
			// Example: a curve value of 0.5 with maxLightsScale 1.5 gives scale 0.75 and intensity
			// 1.
			meshRenderer.transform.localScale = new Vector3(maxLightsScale, maxLightsScale,maxLightsScale) * curveValue;
			meshRenderer.GetComponentInChildren<Light>().intensity = 2 * curveValue;
		}
	}
}
