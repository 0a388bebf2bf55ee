public static class CsMainScreenOverlay
{
	public static void Initialize(ICsConnector connector) { }
	public static bool IsScreenCovering() { return false; }
	public static bool IsOnScreenPromoPageOpen() { return false; }
	public static bool IsOverlayOnScreen() { return false; }
	public static void ImmediatelyShowOverlay() { }
	public static void AnimateInOverlay() { }
}
