using System.Collections.Generic;

/// <summary>
/// The player's belongings. This part holds the items; each group adds its own part (Inventory.<Group>.cs).
/// </summary>
public partial class Inventory
{
	private List<BaseObject> _itemList = new List<BaseObject>();

	public IEnumerable<BaseObject> getItemList()
	{
		return _itemList;
	}

	public int GetItemStackCount()
	{
		return _itemList.Count;
	}

	/// <summary>
	/// Item 1 is gold, item 2 cash (paid and event cash together), item 3 action points; any other id sums its stacks.
	/// </summary>
	public long GetItemCount(int itemId)
	{
		if (itemId == (int)Item.eCode.GOLD)
		{
			return Global.Instance._GameData._gold;
		}
		if (itemId == (int)Item.eCode.CASH)
		{
			return Global.Instance._GameData._cash + Global.Instance._GameData._eventCash;
		}
		if (itemId == (int)Item.eCode.ACTION_POINT)
		{
			return Global.Instance._GameData._actionPoint;
		}

		long count = 0;
		foreach (BaseObject baseItem in _itemList)
		{
			Item item = baseItem as Item;
			if (item != null && item._designId == itemId)
			{
				count += (long)item._count;
			}
		}
		return count;
	}

	/// <summary>
	/// The server sends the new totals of the items that changed; a total of 0 removes the item.
	/// </summary>
	public void changeItemListData(List<Item> list)
	{
		if (list == null)
			return;

		foreach (Item item in list)
		{
			if (item._designId == (int)Item.eCode.GOLD)
			{
				Global.Instance._GameData._gold = (long)item._count;
				continue;
			}
			if (item._designId == (int)Item.eCode.CASH)
			{
				Global.Instance._GameData._cash = (long)item._count;
				continue;
			}

			_itemList.RemoveAll(x => (x as Item) != null && (x as Item)._designId == item._designId);
			if ((long)item._count > 0)
			{
				_itemList.Add(item);
			}
		}
	}
}
