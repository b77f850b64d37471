/// <summary>
/// Result of a platform sign-in (Facebook, Google Play, Game Center) handed to the login callbacks.
/// </summary>
public class LoginManager
{
	public enum LOGIN_STATE
	{
		LOGIN_FAIL,
		LOGIN_SUCCESS,
	}
}
