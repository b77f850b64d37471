using UnityEngine;

/// <summary>
/// Guild popup; holds the guild's join ways (sent to the server as a byte).
/// </summary>
public class PopupGuild : PopupBase
{
	public enum eJoinWay
	{
		always = 0,
		recognition = 1,
	}
}
