// Stand-in for the UniAndroidPermission plugin's permission names.
public enum AndroidPermission
{
	READ_EXTERNAL_STORAGE,
}
