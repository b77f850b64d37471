using System;

/// <summary>
/// The signed-in player's state, filled by the login reply and the requests.
/// </summary>
public partial class GameData
{
	public int _userId;
	public long _gold;
	public long _cash;
	public long _eventCash;
	public int _honorPoint;
	public int _actionPoint;
	public int _titleId;

	/// <summary>
	/// Number of item stacks the inventory holds at most.
	/// </summary>
	public int _itemMaxCount = 200;

	public Inventory _inventory = new Inventory();
	public ExpeditionInfo _expeditionInfo = new ExpeditionInfo();

	/// <summary>
	/// True when addCount more stacks would pass the inventory's room (0: it is already full).
	/// </summary>
	public bool isItemFull(int addCount)
	{
		return _inventory.GetItemStackCount() + addCount >= _itemMaxCount;
	}
}
