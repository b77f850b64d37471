using System;

/// <summary>
/// A town theme the player owns.
/// </summary>
[Serializable]
public class GetTownThemaOutPutData
{
	public int _townThemaId;
}
