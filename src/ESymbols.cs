/// <summary>
/// eInvalid marks no symbol; the order matters, as five-of-a-kind achievements take eSymL1 through
/// eSymH5.
/// </summary>
public enum ESymbols
{
	eInvalid,
	eSymL1,
	eSymL2,
	eSymL3,
	eSymM1,
	eSymM2,
	eSymM3,
	eSymH1,
	eSymH2,
	eSymH3,
	eSymH4,
	eSymH5,
	eSymWild,
	eSymWild2,
	eSymWildSpecial,
	eSymBonus,			// free spin scatter
	eSymBonus4,
	eSymProgressive
};
