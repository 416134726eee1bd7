using UnityEngine;
using System.Collections.Generic;

// steps through a spin's wins on the win display, a few seconds each, once
public class CyclePlayer
{
	public float secondsEach = 2.0f;

	private List<string> wins = new List<string>();
	private TextMesh display;
	private int index = 0;
	private float timeLeft = 0.0f;

	public void Play(List<string> wins_, TextMesh display_)
	{
		wins = wins_;
		display = display_;
		index = -1;
		timeLeft = 0.0f;
	}

	public void Update(float deltaTime)
	{
		if(IsDone())
		{
			return;
		}

		timeLeft -= deltaTime;

		if(timeLeft <= 0.0f && ++index < wins.Count)
		{
			display.text = wins[index];
			timeLeft = secondsEach;
		}
	}

	public bool IsDone()
	{
		return index >= wins.Count;
	}
};
