// Stand-in for the in-app billing plugin: every purchase answers unpaid; nothing is given.
using UnityEngine;

public class AndroidBilling
{
	private static AndroidBilling _instance;

	public static AndroidBilling GetInstance()
	{
		if (_instance == null) _instance = new AndroidBilling();
		return _instance;
	}

	public void InAppBuyItem(string productId)
	{
		Debug.Log("AndroidBilling stand-in: " + productId + " not paid");
		AndroidPluginManager.AnswerUnpaid();
	}
}
