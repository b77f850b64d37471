using UnityEngine;

/// <summary>
/// Shows what an action costs and checks that the player holds it.
/// </summary>
public class CheckConsume : MonoBehaviour
{
    public enum eResult
    {
        Success,
        NotEnoughItem
    }

    public virtual eResult check()
    {
        return eResult.Success;
    }
}
