// Stand-in for the UniAndroidPermission plugin: every permission is granted.
using System;

public class UniAndroidPermission
{
	public static bool IsPermitted(AndroidPermission permission)
	{
		return true;
	}

	public static void RequestPremission(AndroidPermission permission, Action onAllow, Action onDeny)
	{
		onAllow();
	}
}
