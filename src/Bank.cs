/// <summary>
/// A running credit total from zero; AddCredits adds its argument, negative or not.
/// </summary>
public class Bank
{
	public long CurrentCredits = 0;

	public void AddCredits(long credits)
	{
		CurrentCredits += credits;
	}
};
