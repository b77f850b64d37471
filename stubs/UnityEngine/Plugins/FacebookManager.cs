// Stand-in for the Facebook SDK wrapper: signs in with a stand-in id and calls back with success.
using System;
using System.Reflection;

public class FacebookManager
{
	private static FacebookManager _instance;
	public static FacebookManager Instance { get { if (_instance == null) _instance = new FacebookManager(); return _instance; } }

	public static bool IsLogin = false;
	public static string UserId = string.Empty;

	/// <summary>A test sets this to see a failed sign-in; the stand-in never sets it.</summary>
	public static bool StandInFailLogin = false;

	/// <summary>
	/// callback is the game's void(ConnectParamInput.LoginType, LoginManager.LOGIN_STATE); those types
	/// live in the game, so the values are named here by their enum names.
	/// </summary>
	public void Login(Delegate callback)
	{
		IsLogin = !StandInFailLogin;
		UserId = IsLogin ? "standin-facebook-id" : string.Empty;
		LoginCallback.Call(callback, "Facebook", IsLogin);
	}

	public void Logout(bool clean)
	{
		IsLogin = false;
		UserId = string.Empty;
	}
}

/// <summary>Calls a sign-in wrapper's callback with (LoginType.name, LOGIN_SUCCESS or LOGIN_FAIL).</summary>
internal static class LoginCallback
{
	public static void Call(Delegate callback, string loginType, bool success)
	{
		ParameterInfo[] ps = callback.Method.GetParameters();
		callback.DynamicInvoke(Enum.Parse(ps[0].ParameterType, loginType),
			Enum.Parse(ps[1].ParameterType, success ? "LOGIN_SUCCESS" : "LOGIN_FAIL"));
	}
}
