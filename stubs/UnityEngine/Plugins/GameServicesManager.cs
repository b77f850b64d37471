// Stand-in for the Google Play Games / Game Center wrapper: signs in with a stand-in id and calls back with success.
using System;
using UnityEngine;

public class GameServicesManager
{
	private static GameServicesManager _instance;
	public static GameServicesManager Instance { get { if (_instance == null) _instance = new GameServicesManager(); return _instance; } }

	/// <summary>The linked id ("" = not linked).</summary>
	public static string LoginID = string.Empty;
	public static string UserId = string.Empty;

	private bool _authenticated = false;

	public bool IsAuthenticated()
	{
		return _authenticated;
	}

	/// <summary>Calls back with GameCenter on iOS, else GooglePlay (see FacebookManager.Login for callback).</summary>
	public void Login(Delegate callback)
	{
		_authenticated = true;
		UserId = "standin-gameservices-id";
		LoginCallback.Call(callback, Application.platform == RuntimePlatform.IPhonePlayer ? "GameCenter" : "GooglePlay", true);
	}

	public void Logout()
	{
		_authenticated = false;
		UserId = string.Empty;
	}
}
