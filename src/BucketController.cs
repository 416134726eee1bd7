/*
 * DoBucket starts a dumpTime countdown that Update runs down by Time.deltaTime, calling
 * bucketDoneCB once as it crosses zero; calling DoBucket again restarts it.
 */
using UnityEngine;
using System;

public class BucketController : MonoBehaviour
{
	public float dumpTime = 1.0f;

	public Action bucketDoneCB;

	private float timeLeft = 0.0f;

	public void DoBucket()
	{
		timeLeft = dumpTime;
	}

	public void Update()
	{
		if(timeLeft > 0.0f)
		{
			timeLeft -= Time.deltaTime;

			if(timeLeft <= 0.0f && bucketDoneCB != null)
			{
				bucketDoneCB();
			}
		}
	}
};
