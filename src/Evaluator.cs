/*
 * Scores one spin. SetStopsAndBet copies three symbols per reel from the strips into the window
 * and keeps the bet; GetLinePayWins and GetScatterPayWins then read that window, and GetCredits
 * prices each win. ReplaceSymbols edits only the window, never the strips, so wins must be fetched
 * again after it.
 */
using System.Collections.Generic;

// 5 reels x 3 rows: the reel strips, paylines and pays, and the window a spin shows
public class Evaluator
{
	public const int cNumReels = 5;
	public const int cNumRows = 3;

	public bool WildMultiplierFeatureEnabled = false;

	// filled from the pay table
	public List<ESymbols[]> reels = new List<ESymbols[]>();
	public List<int[]> lines = new List<int[]>();
	public List<LinePay> linePays = new List<LinePay>();
	public List<ScatterPay> scatterPays = new List<ScatterPay>();

	private ESymbols[,] window = new ESymbols[cNumReels, cNumRows];
	private int numLines;
	private int betPerLine;
	private int multiplier;

	// rows 0..2 show strip symbols stop, stop+1, stop+2
	public void SetStopsAndBet(List<int> stops, int numLines_, int betPerLine_, int multiplier_)
	{
		for(int reel = 0; reel < cNumReels; reel++)
		{
			ESymbols[] strip = reels[reel];

			for(int row = 0; row < cNumRows; row++)
			{
				// A stop of 19 on a 20-symbol strip shows symbols 19, 0 and 1.
				window[reel, row] = strip[(stops[reel] + row) % strip.Length];
			}
		}

		numLines = numLines_;
		betPerLine = betPerLine_;
		multiplier = multiplier_;
	}

	public LinePayWin[] GetLinePayWins()
	{
		List<LinePayWin> wins = new List<LinePayWin>();

		// lines needs at least numLines entries, each giving a row per reel.
		for(int i = 0; i < numLines; i++)
		{
			// The first non-wild symbol that has a line pay sets the line's symbol, and a wild
			// anywhere in the run counts as used. With pays for H1, Wild, H1, H1, L2 gives H1 over
			// three with a wild used; a non-paying symbol met before that ends the run.
			ESymbols sym = ESymbols.eSymWild;
			bool wildUsed = false;
			int len = 0;

			// the run from the left reel, wilds standing in for any paying symbol
			for(; len < cNumReels; len++)
			{
				ESymbols s = window[len, lines[i][len]];

				if(s == ESymbols.eSymWild)
				{
					wildUsed = true;
				}
				else if(sym == ESymbols.eSymWild && linePays.Exists(p => p.Symbol == s))
				{
					sym = s;
				}
				else if(s != sym)
				{
					break;
				}
			}

			// MatchLen must equal the run exactly, so a run of four pays only if the table lists
			// four; an all-wild line looks for a pay on eSymWild itself.
			LinePay pay = linePays.Find(p => p.Symbol == sym && p.MatchLen == len);

			if(pay != null)
			{
				wins.Add(new LinePayWin(i, pay, wildUsed && WildMultiplierFeatureEnabled ? 2 : 1));
			}
		}

		return wins.ToArray();
	}

	public ScatterPayWin[] GetScatterPayWins()
	{
		List<ScatterPayWin> wins = new List<ScatterPayWin>();

		foreach(ScatterPay sp in scatterPays)
		{
			int count = GetSymbols(sp.Symbol).Count;

			if(count >= sp.MinMatchLen)
			{
				KeyValuePair<int, int> kvp;
				// The win is kept whether or not the last reel shows the required symbol; the flag
				// records which.
				bool lastMatched = sp.RequiredLastSymbol == ESymbols.eInvalid || HasSymbol(cNumReels - 1, sp.RequiredLastSymbol, out kvp);

				wins.Add(new ScatterPayWin(sp, count, lastMatched));
			}
		}

		return wins.ToArray();
	}

	public int GetCredits(LinePayWin lpw)
	{
		// Pay 50, bet 1, multiplier 1 and a wild doubling give 100.
		return lpw.Pay.Pay * betPerLine * multiplier * lpw.Multiplier;
	}

	public int GetCredits(ScatterPayWin spw)
	{
		// Scatters pay on the whole bet, whatever the count: pay 2 on 25 lines at 1 gives 50.
		return spw.ScatterPay.Pay * numLines * betPerLine * multiplier;
	}

	public bool HasSymbol(int reel, ESymbols sym, out KeyValuePair<int, int> reelAndRow)
	{
		for(int row = 0; row < cNumRows; row++)
		{
			if(window[reel, row] == sym)
			{
				reelAndRow = new KeyValuePair<int, int>(reel, row);
				return true;
			}
		}

		reelAndRow = new KeyValuePair<int, int>();
		return false;
	}

	// each (reel, row) showing sym
	public List< KeyValuePair<int, int> > GetSymbols(ESymbols sym)
	{
		List< KeyValuePair<int, int> > found = new List< KeyValuePair<int, int> >();

		for(int reel = 0; reel < cNumReels; reel++)
		{
			for(int row = 0; row < cNumRows; row++)
			{
				if(window[reel, row] == sym)
				{
					found.Add(new KeyValuePair<int, int>(reel, row));
				}
			}
		}

		return found;
	}

	public bool WouldExpandOnAnyReel(ESymbols sym)
	{
		return GetSymbols(sym).Count > 0;
	}

	public void ReplaceSymbols(ESymbols from, ESymbols to)
	{
		foreach(KeyValuePair<int, int> pair in GetSymbols(from))
		{
			window[pair.Key, pair.Value] = to;
		}
	}
};
