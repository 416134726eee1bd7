/*
 * Runs the free-spin round of a reel game as a state machine. InitFSM builds the states and links
 * them with the predicate methods below, which read the latest scatter wins, the locked-reel list
 * and flags shared with the nested state classes. After each stop the round is evaluated and
 * checked for a free-spin retrigger, then for reel locks, a bucket bonus or credit wins. On the
 * bucket path, buckets set bucketsDumped through a callback, steam plays, and special wilds become
 * plain wilds and are re-evaluated. The wildRevealed flag keeps the bucket bonus from firing again
 * until the next ready state clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class WitchFreeSpinFSM : ReelControlFSM
{
	/// <summary>
	/// Compared with the first scatter win's bonus name to recognise the bucket bonus.
	/// </summary>
	private const string cBucketBonusName = "BucketBonus";

	// these show up in the bonus inspector
	public int numBucketBonuses;
	public int numWheelSpins;
	public float wheelSpinPercent;
	public float bucketBonusPercent;

	/// <summary>
	/// Set when steam turns special wilds into plain wilds and cleared by WitchFSReadyState, so the
	/// bucket bonus fires at most once per spin.
	/// </summary>
	private bool wildRevealed = false;

	/// <summary>
	/// Symbol that SpinWheelState draws and later uses to replace eSymWild2.
	/// </summary>
	private ESymbols characterWild = ESymbols.eInvalid;

	public WheelSimpleFSM wheel;

	public GameObject[] activeWilds;
	public BucketController[] bucketControllers;
	public ParticleSystem steamPrefab;
	public ParticleSystem bucketMagic;
	public GameObject freeSpinGameObject;

	/// <summary>
	/// Cleared by WitchWildState before the buckets start, then set by the bucket callback;
	/// WitchWildState waits on it before moving to steam.
	/// </summary>
	private bool bucketsDumped = false;
	private bool fiveFreeSpinsAwarded = false;

	private List<ParticleSystem> steamList = new List<ParticleSystem>();

	public bool ForceMoon = false;
	public bool ForceRetrigger = false;

	/// <summary>
	/// Alternates 0, 1, 0, … on each forced stop so ForceMoon targets reel 1 and reel 3 in turn.
	/// </summary>
	private int moonIndex = 0;
	
	int simNumFreeSpins;

	protected override void InitNameToSymbolMap()
	{
		base.InitNameToSymbolMap();
	}

	protected override void InitPayDefs()
	{
		base.InitPayDefs();

		evr.WildMultiplierFeatureEnabled = true;
	}

	bool WheelDoneTransition()
	{
		// In automatic play the wheel animation is skipped, so this holds at once.
		return wheel.BonusDone() || automaticPlay;
	}
	
	protected bool BucketBonusTransition()
	{
		// Only the first scatter win is checked, and it needs two or more symbols, the bucket
		// bonus name and the required last symbol. For example, two matches on that bonus pass
		// until wildRevealed is set.
		if(scatterPayWins != null && scatterPayWins.Length > 0 && scatterPayWins[0].NumSymbolsMatched > 1 && 
		   scatterPayWins[0].ScatterPay.BonusName == cBucketBonusName && scatterPayWins[0].RequiredLastSymbolMatched &&
		   !wildRevealed)
		{
			return true;
		}
		
		return false;
	}

	protected bool SpinWheelTransition()
	{
		return evr.WouldExpandOnAnyReel(ESymbols.eSymWild2);
	}

	protected bool NoWinWitchFSTransition()
	{
		// True only when none of the three win paths applies; LockReelTransition and the ready
		// path both depend on it.
		return !CreditWinTransition() && !BucketBonusTransition() && !FreeSpinRetriggerTransition();
	}

	bool BucketsDumpedTransition()
	{
		return bucketsDumped;
	}

	bool FiveFreeSpinsAwardedTransition()
	{
		return fiveFreeSpinsAwarded;
	}

	bool AlwaysTransition()
	{
		return true;
	}

	private bool FreeSpinRetriggerTransition()
	{
		// Needs three or more matching free-spin scatters in the first scatter win. Three
		// retriggers; two does not.
		if(scatterPayWins != null && scatterPayWins.Length > 0 && scatterPayWins[0].NumSymbolsMatched > 2 && 
		   scatterPayWins[0].ScatterPay.BonusName == cFreeSpinBonusName)
		{
			return true;
		}

		return false;
	}

	private bool LockReelTransition()
	{
		// Reels lock only on a spin with no win. Reel 1 is checked before reel 3, and a reel
		// already in lockedReelList is skipped. The position returned in kvp is not used.
		if(NoWinWitchFSTransition())
		{
			KeyValuePair<int, int> kvp = new KeyValuePair<int, int>();

			// reel1
			if(!lockedReelList.Contains(1) && evr.HasSymbol(1, ESymbols.eSymWild, out kvp ))
			{
				return true;
			}
			// reel3
			else if(!lockedReelList.Contains(3) && evr.HasSymbol(3, ESymbols.eSymWild, out kvp ))
			{
				return true;
			}		
		}

		return false;
	}

	void EnableRenderers(GameObject go, bool en)
	{
		// Renderers are toggled rather than deactivating the objects, so the wild objects stay
		// active while hidden.
		Renderer [] renderers = go.GetComponentsInChildren<Renderer>();

		foreach(Renderer r in renderers)
		{
			r.enabled = en;
		}
	}
	
	void SetActiveWilds(ESymbols sym)
	{
		// disable all
		foreach(GameObject go in activeWilds)
		{
			EnableRenderers(go, false);
		}


		switch(sym)
		{
			case ESymbols.eSymH1:
				EnableRenderers(activeWilds[0], true);
				break;
			case ESymbols.eSymH2:
				EnableRenderers(activeWilds[1], true);
				break;
			case ESymbols.eSymH3:
				EnableRenderers(activeWilds[2], true);
				break;
			case ESymbols.eSymH4:
				EnableRenderers(activeWilds[3], true);
				break;
			case ESymbols.eSymWild:
				foreach(GameObject go in activeWilds)
				{
					EnableRenderers(go, true);
				}
				break;
			// Any other symbol leaves every wild hidden.
			default:
				break;
		}
	}

	public override void InitFSM()
	{
		fsm = new FSMSystem<ReelControlFSM>();
		
		LockReelState lockedReelState = new LockReelState();
		readyState = new ReadyState();
		WitchFSReadyState fsInitState = new WitchFSReadyState();
		FreeSpinTallyUpState freeSpinTallyUpState = new FreeSpinTallyUpState();
		SpinningState spinningState = new SpinningState();
		SkillStopState skillStopState = new SkillStopState();
		EvalState evalState = new EvalState();
		EvalFreeSpinRetriggerState evalRetrigger = new EvalFreeSpinRetriggerState();
		CycleResultsState cycleResultsState = new CycleResultsState();
		BonusCreditAward bonusCreditAwardState = new BonusCreditAward();
		EmptyState stateEmpty = new EmptyState();
		WaitState waitHalfSecondState = new WaitState(0.5f);
		WaitState waitOneAndAHalfSecondState = new WaitState(1.5f);
		WitchWildState witchWildState = new WitchWildState();
		WitchSteamState witchSteamState = new WitchSteamState();
		WitchEvalState witchEvalState = new WitchEvalState();
		SpinWheelState spinWheelState = new SpinWheelState();
		EmptyState stateEmpty2 = new EmptyState();
		ShowNumFreeSpins numFreeSpinState = new ShowNumFreeSpins();
		AddFreeSpinState freeSpinAddState = new AddFreeSpinState();
		WaitState waitTwoSecondState = new WaitState(2.0f);
		AwardFreeSpinsState awardFreeSpinsState = new AwardFreeSpinsState();
		ClearLockReelState clearLockReelState = new ClearLockReelState();
		
		fsm.AddState(readyState);
		fsm.AddState(fsInitState);
		fsm.AddState(freeSpinTallyUpState);
		fsm.AddState(spinningState);
		fsm.AddState(skillStopState);
		fsm.AddState(evalState);
		fsm.AddState(cycleResultsState);
		fsm.AddState(numFreeSpinState);
		fsm.AddState(waitHalfSecondState);
		fsm.AddState(bonusCreditAwardState);
		fsm.AddState(stateEmpty);
		fsm.AddState(freeSpinAddState);
		fsm.AddState(waitTwoSecondState);
		fsm.AddState(witchWildState);
		fsm.AddState(spinWheelState);
		fsm.AddState(stateEmpty2);
		fsm.AddState(waitOneAndAHalfSecondState);
		fsm.AddState(witchSteamState);
		fsm.AddState(witchEvalState);
		fsm.AddState(awardFreeSpinsState);
		fsm.AddState(lockedReelState);
		fsm.AddState(clearLockReelState);
		fsm.AddState(evalRetrigger);

		// Each return to ready passes straight into fsInitState, which clears wildRevealed before
		// the next spin.
		readyState.AddTransition(AlwaysTransition, fsInitState);

		fsInitState.AddTransition(ButtonPressedAndBankTransition, spinningState);
		fsInitState.AddTransition(FreeSpinCompleteTransition, freeSpinTallyUpState);

		freeSpinTallyUpState.AddTransition(TimerWaitTransition, readyState);
		
		spinningState.AddTransition(SkillStopTransition, skillStopState);
		// Every stop, skill-stopped or not, goes through evalRetrigger first so the reels are
		// evaluated before any other check.
		spinningState.AddTransition(DoneSpinningTransition, evalRetrigger);
		
		skillStopState.AddTransition(DoneSpinningTransition, evalRetrigger);
		
		evalRetrigger.AddTransition(FreeSpinRetriggerTransition, awardFreeSpinsState);
		evalRetrigger.AddTransition(AlwaysTransition, evalState);
		
		evalState.AddTransition(LockReelTransition, lockedReelState);		
		evalState.AddTransition(NoWinWitchFSTransition, clearLockReelState);
		evalState.AddTransition(BucketBonusTransition, witchWildState);
		evalState.AddTransition(CreditWinTransition, cycleResultsState);
		evalState.AddTransition(ScatterWinTransition, cycleResultsState);

		lockedReelState.AddTransition(AlwaysTransition, readyState);

		clearLockReelState.AddTransition(AlwaysTransition, readyState);

		// After the extra spins are shown, the same spin still gets normal evaluation through
		// evalState.
		awardFreeSpinsState.AddTransition(TimerWaitTransition, evalState);

		waitOneAndAHalfSecondState.AddTransition(TimerWaitTransition, readyState);

		witchWildState.AddTransition(BucketsDumpedTransition, witchSteamState);		
		witchSteamState.AddTransition(TimerWaitTransition, witchEvalState);
		witchEvalState.AddTransition(CreditWinTransition, cycleResultsState);
		// With no credit win after the wild reveal, the machine pauses 1.5 s before returning to
		// ready.
		witchEvalState.AddTransition(NoWinWitchFSTransition, waitOneAndAHalfSecondState);
		
		cycleResultsState.AddTransition(CycleWaitTransition, readyState);
		
		cycleResults = new CyclePlayer();
	}

	protected override void PlayRandomSpinSound()
	{
		// Plays the first clip, not a random one, and stays silent when the array is null or
		// empty.
		if(spinSounds != null && spinSounds.Length > 0)
		{
			soundMgr.PlayClipOnce(spinSounds[0], true, 1.0f, 1.0f);
		}
	}

	public override void Awake()
	{
		base.Awake();

		expandingSymbolsDict = new Dictionary<ESymbols, ExpandController[]>();
		// The H1–H4 symbols use the inspector arrays. eSymWild2 gets five null entries.
		expandingSymbolsDict.Add(ESymbols.eSymH1, expandingSymbolsH1);
		expandingSymbolsDict.Add(ESymbols.eSymH2, expandingSymbolsH2);
		expandingSymbolsDict.Add(ESymbols.eSymH3, expandingSymbolsH3);
		expandingSymbolsDict.Add(ESymbols.eSymH4, expandingSymbolsH4);
		expandingSymbolsDict.Add(ESymbols.eSymWild2, new ExpandController[] { null, null, null, null, null });

		foreach(BucketController bc in bucketControllers)
		{
			// Each bucket reports completion through BucketDumped, which opens the transition into
			// steam.
			bc.bucketDoneCB += BucketDumped;
		}

		// Ten steam systems are pooled once here; WitchSteamState uses them in order, one per
		// special-wild position.
		for(int i = 0; i < 10; i++)
		{
			steamList.Add(Instantiate<ParticleSystem>(steamPrefab));
		}
	}

	void BucketDumped()
	{
		bucketsDumped = true;
	}

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();
	}

	public override long GetCreditsWon()
	{
		// Reports the bank's current credits, not a per-spin win; the multiplier is fixed at 1.
		return bank.CurrentCredits;
	}

	public override int GetMultiplierWon()
	{
		return 1;
	}

	protected class WitchFSReadyState : FSMState<ReelControlFSM>
	{		
		public override void DoBeforeEntering(ReelControlFSM rcf) 
		{
			WitchFreeSpinFSM wf = rcf as WitchFreeSpinFSM;
			
			if(wf)
			{
				wf.wildRevealed = false;
			}	
		}
	}
	
	protected class WitchReadyState : ReadyState
	{
		public override void DoBeforeEntering(ReelControlFSM rcf) 
		{
			base.DoBeforeEntering (rcf);
		}			
	}
	
	protected class WitchWildState : FSMState<ReelControlFSM>
	{	
		public override void DoBeforeEntering(ReelControlFSM rcf) 
		{
			WitchFreeSpinFSM wf = rcf as WitchFreeSpinFSM;

			// Automatic play marks the buckets as dumped at once, so the steam state is entered
			// with no animation.
			if(rcf.automaticPlay)
			{
				wf.BucketDumped();
			}
			else
			{
				List< KeyValuePair<int, int> > symbols = rcf.evr.GetSymbols(ESymbols.eSymBonus4);
				
				if(symbols.Count > 0)
				{
					// The magic effect is placed at the first eSymBonus4 cell, found by its reel
					// and the negated row value.
					Transform t = rcf.rgoList[symbols[0].Key].GetTransformAtIndex(-symbols[0].Value);
					
					wf.bucketMagic.transform.position = t.position + new Vector3(0.0f, 0.0f, 10.0f);
					
					wf.bucketMagic.Play();
				}
				
				wf.bucketsDumped = false;
				
				List< KeyValuePair<int, int> > wildSpecials = rcf.evr.GetSymbols(ESymbols.eSymWildSpecial);
				
				// unique the list 
				HashSet<int> reelList = new HashSet<int>();
				
				foreach(KeyValuePair<int, int> pair in wildSpecials)
				{
					reelList.Add(pair.Key);
				}
				
				foreach(int reelNum in reelList)
				{
					wf.bucketControllers[reelNum].DoBucket();
				}
				
				rcf.sleepWait = 1.0f;
			}
		}

		public override void DoBeforeLeaving(ReelControlFSM t) 
		{

		}	
	}

	protected class WitchSteamState : FSMState<ReelControlFSM>
	{		
		public override void DoBeforeEntering(ReelControlFSM t) 
		{			
			if(!t.automaticPlay)
			{
				WitchFreeSpinFSM wf = t as WitchFreeSpinFSM;
				
				List< KeyValuePair<int, int> > symbols = t.evr.GetSymbols(ESymbols.eSymWildSpecial);
				
				int count = 0;
				
				// Each special-wild position takes the next pooled steam system in list order.
				foreach(KeyValuePair<int, int> pair in symbols)
				{
					Transform steam = t.rgoList[pair.Key].GetTransformAtIndex(-pair.Value);
					
					wf.steamList[count].transform.position = steam.position + new Vector3(0.0f, 0.0f, -80.0f);
					wf.steamList[count].Play();			
					
					count++;
				}
				
				t.sleepWait = 2.0f;
				
				t.soundMgr.PlaySound("steam_fx", false, 0.85f, 1.0f);
			}
		}
		
		/// <summary>
		/// This runs in automatic play too, so the swap from special wilds to plain wilds and the
		/// re-evaluation always happen. Setting wildRevealed keeps BucketBonusTransition false for
		/// the rest of the spin.
		/// </summary>
		public override void DoBeforeLeaving(ReelControlFSM t) 
		{
			t.ReplaceSymbols(ESymbols.eSymWildSpecial, ESymbols.eSymWild);
			t.ReEvaluate(false);
			
			WitchFreeSpinFSM wf = t as WitchFreeSpinFSM;
			wf.wildRevealed = true;
			wf.bucketMagic.Stop();
		}	
	}

	/// <summary>
	/// Does nothing on entry. Its transitions either cycle credit wins from the re-evaluated reels
	/// or wait and return to ready.
	/// </summary>
	protected class WitchEvalState : FSMState<ReelControlFSM>
	{		
		public override void DoBeforeEntering(ReelControlFSM t)
		{
		}	
	}

	protected class SpinWheelState : FSMState<ReelControlFSM>
	{		
		public override void DoBeforeEntering(ReelControlFSM t) 
		{
			WitchFreeSpinFSM wf = t as WitchFreeSpinFSM;

			// Cleared before each draw so a value from an earlier spin cannot carry over.
			wf.fiveFreeSpinsAwarded = false;

			Debug.Log("SpinWheelState!");
			
			wf.characterWild = wf.GetRandomCharWild();
			
			if(!t.automaticPlay)
			{
				wf.wheel.SpinWheel(WheelSimpleFSM.EWheelPosition.eInvalid, true, false);
			}
		}
		
		public override void DoBeforeLeaving(ReelControlFSM t) 
		{			
			WitchFreeSpinFSM wf = t as WitchFreeSpinFSM;

			// A progressive draw only sets fiveFreeSpinsAwarded and leaves the reels unchanged.
			// Any other draw replaces every eSymWild2 with the chosen symbol and evaluates again.
			if(wf.characterWild == ESymbols.eSymProgressive)
			{
				wf.fiveFreeSpinsAwarded = true;
			}
			else
			{
				t.soundMgr.PlaySound("lvl_up", false, 0.6f, 1.25f);
				t.ReplaceSymbols(ESymbols.eSymWild2, wf.characterWild);
				t.ReEvaluate(false);
			}
		}	
	}

	ESymbols GetRandomCharWild()
	{
		ESymbols sym = ESymbols.eInvalid;
		int rInt = rng.GetRange(0, 1000);
		
		// Values above 950 give the wild and values 801–950 give the progressive. Lower values
		// pick H1–H4 by rInt % 4: for example 803 gives the progressive, and 6 gives 6 % 4 = 2,
		// which is H3.
		if(rInt > 950)
		{
			// wild's chance of occuring = 5%
			sym = ESymbols.eSymWild;
		}
		else if(rInt > 800)
		{
			// progressive's chance of occuring = 15%
			sym = ESymbols.eSymProgressive;
		}
		else
		{
			int h = rInt % 4;
			
			switch(h)
			{
			case 0:
				sym = ESymbols.eSymH1;	// roughly 20% each
				break;
			case 1:
				sym = ESymbols.eSymH2;
				break;
			case 2:
				sym = ESymbols.eSymH3;
				break;
			case 3:
				sym = ESymbols.eSymH4;
				break;
			}
		}
		
		return sym;
	}
	
	protected class EvalFreeSpinRetriggerState : FSMState<ReelControlFSM>
	{		
		public override void DoBeforeEntering(ReelControlFSM rcf) 
		{
			// The spin is evaluated here so that scatterPayWins is current when
			// FreeSpinRetriggerTransition runs.
			rcf.Evaluate(false);
			rcf.ShowWildMultipliers();
		}	
	}

	protected class AwardFreeSpinsState : FSMState<ReelControlFSM>
	{		
		public override void DoBeforeEntering(ReelControlFSM t) 
		{
			WitchFreeSpinFSM wf = t as WitchFreeSpinFSM;

			wf.freeSpinGameObject.GetComponent<Animation>().Play();
			
			t.soundMgr.PlaySound("gemGlowvC", false, 0.7f, 1.0f);
			
			// Adds to the remaining count, then refreshes the display before the 2.5 s wait that
			// leads back to evalState.
			t.numFreeSpins += t.GetNumFreeSpins();
			t.UpdateFreeSpinDisplay();
			
			t.sleepWait = 2.5f;
		}
		
		public override void DoBeforeLeaving(ReelControlFSM t) 
		{
		}	
	}

	protected override void CheatCheck (int[] stops)
	{
		if(ForceMoon)
		{
			// Each call forces only the reel whose turn it is, and skips it if that reel is
			// locked. moonIndex still advances either way.
			switch(moonIndex)
			{
			case 0:
				if(!lockedReelList.Contains(1))
				{
					stops[1] = 54;
				}
				break;
			case 1:
				if(!lockedReelList.Contains(3))
				{
					// UnityEngine.Random.Range(0, 10) returns 0–9, so results 5–9 choose 18 and
					// 0–4 choose 29, each half the time.
					if(UnityEngine.Random.Range(0, 10) >= 5)
					{
						stops[3] = 18;
					}
					else
					{
						stops[3] = 29;
					}
				}
				break;
			}
			
			moonIndex = ( moonIndex + 1 ) % 2;		
		}

		if(ForceRetrigger)
		{
			// stops 7 and 32 for free spin retrigger
			stops[0] = 7;
			stops[2] = 32; 
		}

		// The possibly forced stops are copied into stopsList before SetupEval, so evaluation uses
		// the forced values.
		stopsList[0] = stops[0];
		stopsList[1] = stops[1];
		stopsList[2] = stops[2];
		stopsList[3] = stops[3];
		stopsList[4] = stops[4];
		
		SetupEval();
	}

	protected override void SimGame(int numIterations)
	{
	}
};
