using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the camera briefly on a hit and puts it back where it was; does nothing while disabled.
/// </summary>
public class SheakCamera : MonoBehaviour {

	public float shakeTime = 0.25f;
	public float shakeAmount = 0.5f;

	bool shaking;

	public void Shake()
	{
		if (!enabled || shaking)
			return;
		StartCoroutine(ShakeEvent());
	}

	IEnumerator ShakeEvent()
	{
		shaking = true;
		Vector3 restPos = transform.localPosition;
		for (float t = 0; t < shakeTime; t += Time.deltaTime)
		{
			transform.localPosition = restPos + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
			yield return null;
		}
		transform.localPosition = restPos;
		shaking = false;
	}
}
