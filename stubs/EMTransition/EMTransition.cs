// Stand-in for the EMTransition screen-transition plugin in the game's build. Nothing is drawn:
// Play() raises onTransitionStart, lasts `duration` seconds of frame time (counted while the
// object is active) and then raises onTransitionComplete.
using UnityEngine;
using UnityEngine.Events;

public class EMTransition : MonoBehaviour
{
	public float duration = 0.5f;

	public UnityEvent onTransitionStart = new UnityEvent();
	public UnityEvent onTransitionComplete = new UnityEvent();

	float remaining;

	bool IsPlaying { get; set; }

	public void Play()
	{
		IsPlaying = true;
		remaining = duration;
		if (onTransitionStart != null) onTransitionStart.Invoke();
	}

	void Update()
	{
		if (!IsPlaying) return;
		remaining -= Time.deltaTime;
		if (remaining > 0f) return;
		IsPlaying = false;
		if (onTransitionComplete != null) onTransitionComplete.Invoke();
	}
}
