using System;
using System.Collections.Generic;

/// <summary>
/// One collection row (table Collection, or a running event collection from the server); _isMatch,
/// _isComplete and _isReward are worked out by CollectionFunc.CalcCollection.
/// </summary>
public class DesignCollection
{
	public enum eType
	{
		none = 0,
		eCharacter,
		eMonster,
		eEvent,
		eSpecial,

		size
	}

	public class DataCollection
	{
		public int _type;		// Define.eCollectType
		public int _value;		// character or monster design id
		public int _grade;
		public int _level;
		public int _enchant;

		public bool _isMatch;
	}

	public class DataReward
	{
		public int _type;		// item design id
		public int _value;		// count
	}

	public int _id;
	public int _type;			// eType
	public int _name;
	public DateTime _startTime;
	public DateTime _endTime;

	public List<DataCollection> _collects = new List<DataCollection>();
	public List<DataReward> _rewards = new List<DataReward>();

	public bool _isReward;
	public bool _isComplete;

	/// <summary>
	/// Claimable rows first, then the unfinished ones, then the claimed ones; by id within each.
	/// </summary>
	public static int Sort( DesignCollection a, DesignCollection b )
	{
		int c = SortOrder( a ).CompareTo( SortOrder( b ) );
		if( c == 0 )
			c = a._id.CompareTo( b._id );
		return c;
	}

	private static int SortOrder( DesignCollection data )
	{
		if( data._isReward ) return 2;
		if( data._isComplete ) return 0;
		return 1;
	}
}
