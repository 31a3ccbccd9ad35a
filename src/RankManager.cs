/// <summary>
/// Keeps the player's rank (the level minus one) as the server reports it.
/// </summary>
public class RankManager
{
	public int CurRank;

	public void SetCurRank(int rank, int exp, int nextExp)
	{
		CurRank = rank;
	}

	// Same, from the login reply.
	public void SetCurRank4001(int rank, int exp, int nextExp)
	{
		SetCurRank(rank, exp, nextExp);
	}
}
