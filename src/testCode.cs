/*
 * Simulates paid spins for testing. PlayGame picks a random stop per reel, evaluates it at a bet
 * of 25, and adds line pays and qualifying scatter pays to public counters. Update dumps every
 * loaded Material to the log when doit is ticked.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class testCode : MonoBehaviour
{
	public bool doit = false;

	public RandomMgr rng;

	public int coinIn = 0;
	public int winAmt = 0;
	public int winCount = 0;
	public int gamesPlayed = 0;
	public int bonusTriggered = 0;

	public float take = 0.0f;
	public float winPercentage = 0.0f;
	public float winPercentageRecip = 0.0f;
	public float bonusPercentage = 0.0f;
	public float bonusPercentageRecip = 0.0f;

	public Evaluator ev;

	int [] NUM_STOPS;
	
	public void Start()
	{
	}

	void PlayGame(int numIterations)
	{
		for(int i = 0; i < numIterations; i++)
		{
			++gamesPlayed;
			coinIn += 25;
			List<int> stops = new List<int>();
			
			for(int j = 0; j < Evaluator.cNumReels; j++)
			{
				// The integer Range excludes its maximum, so the stop for reel j is 0 to
				// NUM_STOPS[j] − 1.
				stops.Add( UnityEngine.Random.Range(0, NUM_STOPS[j]));
			}
			
			ev.SetStopsAndBet(stops, 25, 1, 1);
			LinePayWin [] linePayWins = ev.GetLinePayWins();
			
			foreach(LinePayWin lpw in linePayWins)
			{
				++winCount;
				winAmt += lpw.Pay.Pay;
				
				Debug.LogWarning("win on line #" + lpw.LineIndex + " pay.amt = " + lpw.Pay.Pay);
			}
			
			ScatterPayWin [] scatterPayWins = ev.GetScatterPayWins();
			
			foreach(ScatterPayWin spw in scatterPayWins)
			{
				// Only scatters with at least the pay's minimum match length count toward bonuses
				// and winnings.
				if(spw.NumSymbolsMatched >= spw.ScatterPay.MinMatchLen)
				{
					++bonusTriggered;
					winAmt += spw.ScatterPay.Pay;
					
					Debug.LogError("Scatter Bonus Triggered <" + spw.ScatterPay.BonusName + "> length = " + 
					               spw.NumSymbolsMatched);
				}
			}
		}
	}
	
	public void Update()
	{
		if(doit)
		{
			System.Object [] objs = Resources.FindObjectsOfTypeAll(typeof(Material));
			foreach(System.Object o in objs)
			{
				Material mat = o as Material;
				if(mat)
				{
					Debug.LogError("DUMP: material " + mat.name + "," + mat.ToString() );
				}
			}
			
			// Clearing the flag makes the dump run once each time doit is ticked.
			doit = false;
		}
	}
}
