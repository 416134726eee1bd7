/*
 * Runs a reel game's free-spin round as a state machine. Awake makes the Evaluator, random source
 * and bank and reads the pay table, and Start calls the subclass's InitFSM. Every Update then
 * lowers sleepWait, advances the win display and takes one step, so fsm and cycleResults must be
 * set before the first Update. States change the shared fields on entry and the guards read them;
 * leaving FreeSpinTallyUpState disables the component and ends the round.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class ReelControlFSM : MonoBehaviour
{
	public const string cFreeSpinBonusName = "FreeSpin";

	// these show up in the inspector
	public ReelGameObject[] rgoList;
	public SoundMgr soundMgr;
	public AudioClip[] spinSounds;
	public ExpandController[] expandingSymbolsH1;
	public ExpandController[] expandingSymbolsH2;
	public ExpandController[] expandingSymbolsH3;
	public ExpandController[] expandingSymbolsH4;
	/// <summary>
	/// Spins left: SpinningState takes one and AddFreeSpinState adds the award;
	/// FreeSpinCompleteTransition passes at zero or below.
	/// </summary>
	public int numFreeSpins;
	public int numLines = 25;
	public int betPerLine = 1;
	public float spinTime = 1.0f;
	public TextMesh freeSpinsText;
	public TextMesh winText;
	public TextMesh wildMultiplierText;
	public bool automaticPlay = false;

	public Evaluator evr;
	/// <summary>
	/// Shared countdown in seconds: states set it on entry, Update lowers it every frame, and the
	/// timer guards pass at zero or below; between settings it keeps falling below zero.
	/// </summary>
	public float sleepWait = 0.0f;

	protected FSMSystem<ReelControlFSM> fsm;
	protected ReadyState readyState;
	protected CyclePlayer cycleResults;
	protected RandomMgr rng;
	protected Bank bank;
	/// <summary>
	/// One stop per reel, zeros after Awake; each spin starts from a copy, so a locked reel keeps
	/// its entry, and SetupEval builds the window from it.
	/// </summary>
	protected List<int> stopsList;
	/// <summary>
	/// Reels that keep their stop on every spin until ClearLockReelState empties the list.
	/// </summary>
	protected List<int> lockedReelList;
	protected LinePayWin[] linePayWins;
	protected ScatterPayWin[] scatterPayWins;
	protected Dictionary<ESymbols, ExpandController[]> expandingSymbolsDict;
	protected Dictionary<string, ESymbols> nameToSymbolMap;

	private int numFreeSpinsAwarded;
	private int numSpinsPlayed = 0;
	private bool buttonPressed = false;

	public abstract void InitFSM();
	public abstract long GetCreditsWon();
	public abstract int GetMultiplierWon();
	protected abstract void CheatCheck(int[] stops);
	protected abstract void SimGame(int numIterations);
	protected abstract void PlayRandomSpinSound();

	public virtual void Awake()
	{
		evr = new Evaluator();
		rng = new RandomMgr();
		bank = new Bank();
		stopsList = new List<int>(new int[Evaluator.cNumReels]);
		lockedReelList = new List<int>();

		// The name map must exist before the pay table is read, since every symbol name is looked
		// up in it.
		InitNameToSymbolMap();
		InitPayDefs();
	}

	public virtual void Start()
	{
		InitFSM();
	}

	public virtual void Update()
	{
		// Lowering the timer before the step lets a guard see it run out in the same frame; with
		// Host's 0.1-second frames a spinTime of 1 lasts about ten frames.
		sleepWait -= Time.deltaTime;
		cycleResults.Update(Time.deltaTime);
		fsm.Step(this);
	}

	// the spin button; the press stays until a spin or a skill stop uses it
	public void SpinButtonPressed()
	{
		buttonPressed = true;
	}

	// symbol names in the pay table are the enum names less "eSym"
	protected virtual void InitNameToSymbolMap()
	{
		nameToSymbolMap = new Dictionary<string, ESymbols>();

		foreach(ESymbols sym in Enum.GetValues(typeof(ESymbols)))
		{
			nameToSymbolMap[sym.ToString().Replace("eSym", "")] = sym;
		}
	}

	// the pay table is named after the game's FSM class
	protected virtual void InitPayDefs()
	{
		// A subclass of a subclass still loads the table named after the class directly below
		// ReelControlFSM.
		Type game = GetType();

		while(game.BaseType != typeof(ReelControlFSM))
		{
			game = game.BaseType;
		}

		// With no such table Load gives null and this line throws.
		foreach(string line in Resources.Load<TextAsset>(game.Name).text.Split('\n'))
		{
			// Blank lines, lines whose first word starts with # and unknown keywords are skipped;
			// an unknown symbol name or a bad number throws. Reel lines add strips in order, the
			// first being reel 0.
			string[] words = line.Split(new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);

			if(words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}

			string[] args = new string[words.Length - 1];
			Array.Copy(words, 1, args, 0, args.Length);

			switch(words[0])
			{
			case "reel":
				evr.reels.Add(Array.ConvertAll(args, name => nameToSymbolMap[name]));
				break;
			case "line":
				evr.lines.Add(Array.ConvertAll(args, int.Parse));
				break;
			// pay H1 5 100 pays 100 per line bet for exactly five H1.
			case "pay":
				evr.linePays.Add(new LinePay(nameToSymbolMap[args[0]], int.Parse(args[1]), int.Parse(args[2])));
				break;
			case "scatter":
				evr.scatterPays.Add(new ScatterPay(nameToSymbolMap[args[0]], int.Parse(args[1]), int.Parse(args[2]), args[3],
				                                   args.Length > 4 ? nameToSymbolMap[args[4]] : ESymbols.eInvalid));
				break;
			case "freespins":
				numFreeSpinsAwarded = int.Parse(args[0]);
				break;
			}
		}
	}

	protected void SetupEval()
	{
		evr.SetStopsAndBet(stopsList, numLines, betPerLine, 1);
	}

	public void Evaluate(bool simulate)
	{
		// Scores the window as SetupEval set it or ReplaceSymbols changed it; the guards and
		// CycleResultsState read these arrays.
		linePayWins = evr.GetLinePayWins();
		scatterPayWins = evr.GetScatterPayWins();
	}

	public void ReEvaluate(bool simulate)
	{
		Evaluate(simulate);
	}

	public void ReplaceSymbols(ESymbols from, ESymbols to)
	{
		evr.ReplaceSymbols(from, to);
	}

	public void ShowWildMultipliers()
	{
		// Wins with multipliers 1 and 2 show "2X"; no wins, or only 1s, show nothing.
		int multiplier = 1;

		foreach(LinePayWin lpw in linePayWins)
		{
			multiplier = Math.Max(multiplier, lpw.Multiplier);
		}

		wildMultiplierText.text = multiplier > 1 ? multiplier + "X" : string.Empty;
	}

	public int GetNumFreeSpins()
	{
		return numFreeSpinsAwarded;
	}

	public void UpdateFreeSpinDisplay()
	{
		freeSpinsText.text = numFreeSpins.ToString();
	}

	protected bool ButtonPressedAndBankTransition()
	{
		// automaticPlay acts as a standing press; with no spins left a press waits, still set.
		return (buttonPressed || automaticPlay) && numFreeSpins > 0;
	}

	protected bool FreeSpinCompleteTransition()
	{
		return numFreeSpins <= 0;
	}

	protected bool TimerWaitTransition()
	{
		return sleepWait <= 0.0f;
	}

	protected bool SkillStopTransition()
	{
		// SpinningState clears the flag on entry, so only a press made after the spin began stops
		// it early.
		return buttonPressed;
	}

	protected bool DoneSpinningTransition()
	{
		return sleepWait <= 0.0f;
	}

	protected bool CreditWinTransition()
	{
		return linePayWins != null && linePayWins.Length > 0;
	}

	protected bool ScatterWinTransition()
	{
		return scatterPayWins != null && scatterPayWins.Length > 0;
	}

	protected bool CycleWaitTransition()
	{
		return cycleResults.IsDone();
	}

	protected class ReadyState : FSMState<ReelControlFSM>
	{
	}

	protected class EmptyState : FSMState<ReelControlFSM>
	{
	}

	protected class WaitState : FSMState<ReelControlFSM>
	{
		private float seconds;

		public WaitState(float seconds_)
		{
			seconds = seconds_;
		}

		public override void DoBeforeEntering(ReelControlFSM rcf)
		{
			rcf.sleepWait = seconds;
		}
	}

	protected class SpinningState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM rcf)
		{
			// Clearing the press first keeps the press that started this spin from also
			// skill-stopping it.
			rcf.buttonPressed = false;
			rcf.numFreeSpins--;
			rcf.numSpinsPlayed++;

			int[] stops = rcf.stopsList.ToArray();

			for(int i = 0; i < stops.Length; i++)
			{
				if(!rcf.lockedReelList.Contains(i))
				{
					// An unlocked reel gets a stop from 0 to its strip length less one, 0 to 29
					// for a 30-symbol strip; a locked reel keeps stopsList's value.
					stops[i] = rcf.rng.GetRange(0, rcf.evr.reels[i].Length);
				}
			}

			rcf.CheatCheck(stops);
			rcf.PlayRandomSpinSound();
			rcf.UpdateFreeSpinDisplay();
			rcf.winText.text = string.Empty;
			rcf.sleepWait = rcf.spinTime;
		}
	}

	protected class SkillStopState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM rcf)
		{
			rcf.buttonPressed = false;
			// A zero timer lets DoneSpinningTransition pass on the next step.
			rcf.sleepWait = 0.0f;
		}
	}

	protected class EvalState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM rcf)
		{
			rcf.Evaluate(false);
		}
	}

	protected class CycleResultsState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM rcf)
		{
			CALRERAGameCenter gc = CALRERAGameCenter.FindMgr();
			List<string> wins = new List<string>();

			foreach(LinePayWin lpw in rcf.linePayWins)
			{
				int credits = rcf.evr.GetCredits(lpw);

				rcf.bank.AddCredits(credits);
				wins.Add("Line " + (lpw.LineIndex + 1) + " pays " + credits);

				// five of a kind
				if(gc && lpw.Pay.MatchLen == Evaluator.cNumReels && lpw.Pay.Symbol >= ESymbols.eSymL1 && lpw.Pay.Symbol <= ESymbols.eSymH5)
				{
					// Only L1 to H5 qualify, so five wilds or bonus symbols post nothing; without
					// a game center nothing posts.
					gc.PostAchievement(lpw.Pay.Symbol, lpw.Multiplier);
				}
			}

			foreach(ScatterPayWin spw in rcf.scatterPayWins)
			{
				int credits = rcf.evr.GetCredits(spw);

				rcf.bank.AddCredits(credits);
				wins.Add(spw.ScatterPay.BonusName + " pays " + credits);
			}

			// Each string shows for secondsEach from the next Update; with no wins
			// CycleWaitTransition passes after one Update, as the index steps from -1 to 0.
			rcf.cycleResults.Play(wins, rcf.winText);
		}
	}

	protected class LockReelState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM rcf)
		{
			KeyValuePair<int, int> kvp;

			// Only reels 1 and 3 lock, and only on eSymWild; Contains keeps each index in the list
			// once.
			foreach(int reel in new int[] { 1, 3 })
			{
				if(!rcf.lockedReelList.Contains(reel) && rcf.evr.HasSymbol(reel, ESymbols.eSymWild, out kvp))
				{
					rcf.lockedReelList.Add(reel);
				}
			}
		}
	}

	protected class ClearLockReelState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM rcf)
		{
			rcf.lockedReelList.Clear();
		}
	}

	// the round is over: GetCreditsWon() holds its credits
	protected class FreeSpinTallyUpState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM rcf)
		{
			CALRERAGameCenter gc = CALRERAGameCenter.FindMgr();

			if(gc)
			{
				gc.PostTotalBonusFreeSpins(rcf.numSpinsPlayed);
				gc.PostBigWin(rcf.GetCreditsWon());
			}

			rcf.sleepWait = 2.0f;
		}

		public override void DoBeforeLeaving(ReelControlFSM rcf)
		{
			// Disabling ends Host.PlayRound's loop and, in Unity, further Update calls; this runs
			// only when a transition leaves the state.
			rcf.enabled = false;
		}
	}

	protected class BonusCreditAward : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM rcf)
		{
			rcf.winText.text = rcf.GetCreditsWon() + " credits";
		}
	}

	protected class ShowNumFreeSpins : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM rcf)
		{
			rcf.UpdateFreeSpinDisplay();
		}
	}

	protected class AddFreeSpinState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM rcf)
		{
			rcf.numFreeSpins += rcf.GetNumFreeSpins();
			rcf.UpdateFreeSpinDisplay();
		}
	}
};
