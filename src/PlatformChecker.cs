public class PlatformChecker
{
	public class PlatformData
	{
		public DeploymentPlatform deploymentPlatform;
		public string unityVersion = "";
		public string bundleVersion = "";
		public string versionFileVersion = "";
		public string vcsVersion = "";
	}

	public static PlatformData GetData() { return new PlatformData(); }
}
