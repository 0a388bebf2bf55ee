using System;
using UnityEngine;
using VelvaVo;

/// <summary>
/// Tells which build this is. The data comes from the version file that ships in Resources
/// ("version", URL-encoded key=value pairs joined by '&', keys named like PlatformData's fields).
/// </summary>
public class PlatformChecker
{
	public class PlatformData
	{
		public DeploymentPlatform deploymentPlatform;
		public string unityVersion;
		public string bundleVersion;
		public string versionFileVersion;
		public string vcsVersion;
	}

	/// <summary>
	/// Missing keys give empty strings (and the first platform), so no field is null.
	/// </summary>
	public static PlatformData GetData()
	{
		TextAsset versionFile = Resources.Load("version") as TextAsset;
		DeploymentURLEncodedData fileData = new DeploymentURLEncodedData();
		fileData.Load(versionFile.text.Trim());

		PlatformData data = new PlatformData();
		string platform = GetValue(fileData, "deploymentPlatform");
		if (platform != string.Empty)
		{
			data.deploymentPlatform = (DeploymentPlatform)Enum.Parse(typeof(DeploymentPlatform), platform);
		}
		data.unityVersion = GetValue(fileData, "unityVersion");
		data.bundleVersion = GetValue(fileData, "bundleVersion");
		data.versionFileVersion = GetValue(fileData, "versionFileVersion");
		data.vcsVersion = GetValue(fileData, "vcsVersion");

		return data;
	}

	private static string GetValue(DeploymentURLEncodedData fileData, string key)
	{
		string value;
		return fileData.TryGetValue(key, out value) ? value : string.Empty;
	}
}
