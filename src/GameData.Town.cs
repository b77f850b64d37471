/// <summary>
/// Town part: set when the player left the income ranking for another town, so that the town
/// opens the ranking again on return.
/// </summary>
public partial class GameData
{
	public bool _isOtherWorldFromIncomeRanking = false;
}
