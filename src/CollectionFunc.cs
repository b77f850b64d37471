using System;
using System.Collections.Generic;

/// <summary>
/// Works out the player's collection state from the album (_GameData._collections) and the claimed
/// ids (_GameData._collectionRewards).
/// </summary>
public class CollectionFunc
{
	/// <summary>
	/// True while an event collection runs; times are UTC plus 9 hours, both bounds inclusive.
	/// </summary>
	public static bool isEventExists()
	{
		DateTime time = DateTime.UtcNow.AddHours( 9 );
		foreach( DesignCollection data in Global.Instance._GameData._eventCollections.Values )
		{
			if( time < data._startTime ) continue;
			if( time > data._endTime ) continue;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Marks every entry matched or not and every row complete and claimed or not; curCount gets the
	/// completed rows, countAll all rows, isReward is set when a completed row is still unclaimed.
	/// </summary>
	public static void CalcCollection( List<DesignCollection> list, ref bool isReward, ref int curCount, ref int countAll )
	{
		foreach( DesignCollection data in list )
		{
			countAll++;

			bool isComplete = true;
			foreach( DesignCollection.DataCollection col in data._collects )
			{
				col._isMatch = isMatch( col );
				if( !col._isMatch )
					isComplete = false;
			}

			data._isComplete = isComplete;
			data._isReward = Global.Instance._GameData._collectionRewards.Contains( data._id );

			if( data._isComplete )
			{
				curCount++;
				if( !data._isReward )
					isReward = true;
			}
		}
	}

	/// <summary>
	/// An entry matches when the album holds the same unit at the asked grade, level and enchant or
	/// above.
	/// </summary>
	private static bool isMatch( DesignCollection.DataCollection col )
	{
		foreach( DesignCollection.DataCollection have in Global.Instance._GameData._collections )
		{
			if( have._type != col._type ) continue;
			if( have._value != col._value ) continue;
			if( have._grade < col._grade ) continue;
			if( have._level < col._level ) continue;
			if( have._enchant < col._enchant ) continue;
			return true;
		}
		return false;
	}
}
