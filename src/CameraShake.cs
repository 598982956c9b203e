/*
 * Shakes a set of camera controllers for a given time by placing each at a fresh random offset
 * from its home position every frame. StartShake keeps only cameras whose CanShake is true and
 * tells each it is being shaken; a running shake is replaced, unless overrideOtherShake is false,
 * in which case the call is ignored. Timing uses unscaled time, so the shake still runs when the
 * time scale is zero. StopShake sends the cameras home and releases them.
 */
using UnityEngine;
using System.Collections.Generic;


public class CameraShake : MonoBehaviour
{
	public float basePower;
	public float baseTime;
	private Vector3 originalPos;

	private List<CameraController> activeCams = new List<CameraController>();

	public enum State
    {
		Idle,
		Active
    }

	private State state;

	private float power;
	private float timer;

	void Update()
    {
		switch (state)
        {
			case State.Active:
            {
				Active();
            }
			break;
        }
    }

	public void StartShake(List<CameraController> newCams, float newPower, float newTime, bool overrideOtherShake = true)
    {
		if (state != State.Idle && !overrideOtherShake)
			return;
		if (state != State.Idle)
			StopShake();

		activeCams.Clear();
		foreach (var cam in newCams)
        {
			if(cam.CanShake())
            {
				activeCams.Add(cam);
				cam.StartShakeRemotely();
            }
        }

		power = newPower;
		timer = newTime;
		state = State.Active;
    }

	public void StopShake()
    {
		state = State.Idle;
		foreach (var cam in activeCams)
        {
			cam.ResetToHomePosition();
			cam.StopShakeRemotely();
        }
		timer = 0.0f;
		power = 0.0f;
    }

	void Active()
    {
		foreach(var cam in activeCams)
        {
			// The offset is rebuilt from the home position each frame, so it never builds up.
			// Integer Random.Range excludes its max, so each axis gets -24..24 × power × frame time.
			cam.cam.transform.position = cam.GetHomePosition() +
				new Vector3(Random.Range(-24, 25), Random.Range(-24, 25), 0) * power * Time.unscaledDeltaTime;
        }

		// The shake lasts newTime seconds of real time, whatever the time scale.
		timer -= Time.unscaledDeltaTime;
		if (timer <= 0)
			StopShake();
    }
}
