// Stand-in for VoxelBusters' PlayerSettings utility: the bundle version of this build.
namespace VoxelBusters.Utility
{
	public class PlayerSettings
	{
		public static string GetBundleVersion()
		{
			return "1.0.0";
		}
	}
}
