/// <summary>
/// Pays Pay times the line bet when a line's run from the left is exactly MatchLen Symbols.
/// </summary>
public class LinePay
{
	public ESymbols Symbol;
	public int MatchLen;
	public int Pay;

	public LinePay(ESymbols symbol, int matchLen, int pay)
	{
		Symbol = symbol;
		MatchLen = matchLen;
		Pay = pay;
	}
};
