public static class MusicManager
{
	public static void SetClipNameSupplier(MusicClipNameSupplier supplier) { }
	public static void StartMusicFor(string sceneName) { }
}
