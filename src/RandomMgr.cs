/// <summary>
/// Holds one System.Random for every draw; GetRange throws if min is greater than max.
/// </summary>
public class RandomMgr
{
	private System.Random random = new System.Random();

	// max excluded
	public int GetRange(int min, int max)
	{
		return random.Next(min, max);
	}
};
