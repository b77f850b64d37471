using System.Collections.Generic;

public partial class GameData
{
	// Running event collections, by id (times UTC plus 9 hours).
	public Dictionary<int, DesignCollection> _eventCollections = new Dictionary<int, DesignCollection>();
	// The player's album: every unit collected, with the best grade, level and enchant reached.
	public List<DesignCollection.DataCollection> _collections = new List<DesignCollection.DataCollection>();
	// Ids of the collections whose reward was claimed.
	public List<int> _collectionRewards = new List<int>();

	public long _guildId;
	public string _guildName;
	public AgitData _agit = new AgitData();

	/// <summary>
	/// Kept from the login reply.
	/// </summary>
	public void setCollectionData(List<DesignCollection> eventCollections, List<DesignCollection.DataCollection> collections, List<int> collectionRewards)
	{
		_eventCollections.Clear();
		if (eventCollections != null)
		{
			foreach (DesignCollection data in eventCollections)
				_eventCollections[data._id] = data;
		}

		_collections = (collections != null) ? collections : new List<DesignCollection.DataCollection>();
		_collectionRewards = (collectionRewards != null) ? collectionRewards : new List<int>();
	}
}
