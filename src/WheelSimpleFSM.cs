/*
 * SpinWheel starts a spinTime countdown that Update runs down each frame; BonusDone stays false
 * until a spin has started and that countdown reaches zero.
 */
using UnityEngine;

public class WheelSimpleFSM : MonoBehaviour
{
	public enum EWheelPosition
	{
		eInvalid
	};

	public float spinTime = 3.0f;

	private float timeLeft = 0.0f;
	private bool spinning = false;

	public void SpinWheel(EWheelPosition position, bool playSound, bool quickStop)
	{
		spinning = true;
		timeLeft = spinTime;
	}

	public void Update()
	{
		timeLeft -= Time.deltaTime;
	}

	// once it stopped
	public bool BonusDone()
	{
		return spinning && timeLeft <= 0.0f;
	}
};
