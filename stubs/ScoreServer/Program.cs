// Stand-in for the game's leaderboard server and the house-ad banner server (to be written).
public static class Program
{
	public static int Main(string[] args) => 0;
}
