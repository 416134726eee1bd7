/// <summary>
/// A scatter win: its entry, how many symbols showed, and whether the last reel held the required
/// symbol, true when none is required.
/// </summary>
public class ScatterPayWin
{
	public ScatterPay ScatterPay;
	public int NumSymbolsMatched;
	public bool RequiredLastSymbolMatched;

	public ScatterPayWin(ScatterPay scatterPay, int numSymbolsMatched, bool requiredLastSymbolMatched)
	{
		ScatterPay = scatterPay;
		NumSymbolsMatched = numSymbolsMatched;
		RequiredLastSymbolMatched = requiredLastSymbolMatched;
	}
};
