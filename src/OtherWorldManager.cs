using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Follows the state of each other-world tile in the inventory and notes the tiles that changed.
/// </summary>
public class OtherWorldManager : MonoBehaviour
{
    public Dictionary<long, byte> _tileStates = new Dictionary<long, byte>();
    public List<long> _changedTileList = new List<long>();

    public void UpdateWorldState()
    {
        _changedTileList.Clear();
        foreach (TilePramOutPutData data in Global.Instance.GetInventory()._otherWorldTileList)
        {
            byte prev;
            if (false == _tileStates.TryGetValue(data._idx, out prev) || prev != data._state)
            {
                _changedTileList.Add(data._idx);
            }
            _tileStates[data._idx] = data._state;
        }
    }
}
