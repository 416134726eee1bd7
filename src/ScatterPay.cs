/// <summary>
/// Pays Pay times the whole bet when at least MinMatchLen Symbols show anywhere; a
/// RequiredLastSymbol of eInvalid means no requirement.
/// </summary>
public class ScatterPay
{
	public ESymbols Symbol;
	public int MinMatchLen;
	public int Pay;
	public string BonusName;
	public ESymbols RequiredLastSymbol;

	public ScatterPay(ESymbols symbol, int minMatchLen, int pay, string bonusName, ESymbols requiredLastSymbol)
	{
		Symbol = symbol;
		MinMatchLen = minMatchLen;
		Pay = pay;
		BonusName = bonusName;
		RequiredLastSymbol = requiredLastSymbol;
	}
};
