// The start: plays the engine's part for the game scripts (filled in step 2).
public static class Program
{
	public static int Main(string[] args)
	{
		return 0;
	}
}
