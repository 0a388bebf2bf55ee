/// <summary>
/// Plays the music for each scene. The clip name comes from the supplier that the game sets; the
/// clip is a source of that name in SoundManager's dictionaries.
/// </summary>
public static class MusicManager
{
	private static MusicClipNameSupplier clipNameSupplier;
	private static string currentClipName = string.Empty;

	public static void SetClipNameSupplier(MusicClipNameSupplier supplier)
	{
		clipNameSupplier = supplier;
	}

	/// <summary>
	/// Stops the music started for an earlier scene when the clip changes, and plays the scene's
	/// clip looping. The same clip is not restarted; an empty name plays nothing.
	/// </summary>
	public static void StartMusicFor(string sceneName)
	{
		string clipName = clipNameSupplier(sceneName);

		if (clipName != currentClipName)
		{
			SoundManager.Stop(currentClipName);
			currentClipName = clipName;
		}

		SoundManager.Play(clipName, string.Empty, -1f, true);
	}
}
