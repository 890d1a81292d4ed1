/// <summary>
/// The trailing comments name the matching time scope for each global board.
/// </summary>
public enum LeaderboardScope
{
	GlobalAllTime,		// TimeScope.AllTime
	GlobalWeek,			// TimeScope.Week
	GlobalDay,			// TimeScope.Today(Day)
	FriendsAllTime,		
}
