using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Follows the state of each world in the inventory and notes the worlds whose state changed.
/// </summary>
public class WorldManager : MonoBehaviour
{
    public Dictionary<int, byte> _worldStates = new Dictionary<int, byte>();
    public List<int> _changedWorldList = new List<int>();

    /// <summary>
    /// With worldId 0 every world is checked against its previous state; otherwise only that world.
    /// </summary>
    public void UpdateWorldState(int worldId = 0)
    {
        _changedWorldList.Clear();
        foreach (GetWorldPramOutPutData data in Global.Instance.GetInventory()._worldList)
        {
            if (0 != worldId && data._worldId != worldId)
            {
                continue;
            }
            byte prev;
            if (false == _worldStates.TryGetValue(data._worldId, out prev) || prev != data._state)
            {
                _changedWorldList.Add(data._worldId);
            }
            _worldStates[data._worldId] = data._state;
        }
    }
}
