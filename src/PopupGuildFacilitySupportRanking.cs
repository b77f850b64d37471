/// <summary>
/// Ranking popup; only its cache reset is called here (TitleScene clears it at start).
/// </summary>
public class PopupGuildFacilitySupportRanking : PopupBase
{
	private static bool _isUpdate = false;

	/// <summary>
	/// The ranking is asked for again the next time it opens.
	/// </summary>
	public static void ResetUpdate()
	{
		_isUpdate = false;
	}
}
