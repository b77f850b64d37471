// Stand-in for the native plugin bridge that receives billing results: results are always unpaid.
using UnityEngine;

public class AndroidPluginManager : MonoBehaviour
{
	/// <summary>Set by the game while a store purchase is out; the unpaid answer clears it.</summary>
	public static bool _billingLock = false;

	/// <summary>The answer arrives on the next frame, as a plugin message would, after the game has set the lock.</summary>
	internal static void AnswerUnpaid()
	{
		GameObject go = new GameObject("AndroidPluginManager");
		go.AddComponent<AndroidPluginManager>().Invoke("OnBillingUnpaid", 0f);
	}

	private void OnBillingUnpaid()
	{
		_billingLock = false;
		Destroy(gameObject);
	}
}
