using UnityEngine;

/// <summary>
/// Screen shake of the object it sits on, around its rest position.
/// </summary>
public class s_Shake : MonoBehaviour
{
	Vector3 startPos;
	float amplitude, frequency, duration, fade, timeCounter;
	bool isShaking;

	/// <summary>
	/// Shakes by iAmplitude tenths of a unit (times iStrength percent) at iFrequency radians a second
	/// for iDuration seconds, dying away over the last iFade seconds. A new shake replaces the one
	/// running.
	/// </summary>
	public void DoShake(float iAmplitude, float iFrequency, float iDuration, float iStrength, float iFade)
	{
		if (!isShaking)
		{
			startPos = transform.localPosition;
		}
		amplitude = iAmplitude * 0.1f * iStrength / 100f;
		frequency = iFrequency;
		duration = iDuration;
		fade = iFade;
		timeCounter = 0f;
		isShaking = true;
	}

	void Update()
	{
		if (!isShaking)
		{
			return;
		}
		timeCounter += Time.deltaTime;
		if (timeCounter >= duration)
		{
			isShaking = false;
			transform.localPosition = startPos;
			return;
		}
		float currentAmplitude = amplitude;
		if (fade > 0f && duration - timeCounter < fade)
		{
			currentAmplitude *= (duration - timeCounter) / fade;
		}
		transform.localPosition = startPos + new Vector3(Mathf.Sin(timeCounter * frequency) * currentAmplitude, Mathf.Cos(timeCounter * frequency * 1.3f) * currentAmplitude, 0f);
	}
}
