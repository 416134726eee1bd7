/// <summary>
/// A paid line: its zero-based line index, its pay entry, and a multiplier the Evaluator sets to 2
/// or 1.
/// </summary>
public class LinePayWin
{
	public int LineIndex;
	public LinePay Pay;
	public int Multiplier;

	public LinePayWin(int lineIndex, LinePay pay, int multiplier)
	{
		LineIndex = lineIndex;
		Pay = pay;
		Multiplier = multiplier;
	}
};
