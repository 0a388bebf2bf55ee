/*
 * Answers the shared settings interface for this game by reading and writing flags in
 * IcecreamSaveDataManager and by routing parents-page navigation to scene loaders. Each setter
 * stores its flag and saves at once, so a change persists without a separate save step. The sound
 * and music setters also apply the new volume immediately.
 */
using System;

public class IntroIcecreamConnector : ICsConnector
{
	/// <summary>
	/// Callback run by EnableTestMode; when no handler is assigned, enabling test mode has no
	/// effect.
	/// </summary>
	public Action OnEnableTestMode;

	public int GetGameId()
	{
		return 52;
	}

	public bool GetShowPromotion()
	{
		return IcecreamSaveDataManager.PromotionEnabled;
	}

	public void SetShowPromotion(bool on)
	{
		IcecreamSaveDataManager.PromotionEnabled = on;
		IcecreamSaveDataManager.Save();
	}

	public bool HasSoundSettings()
	{
		return true;
	}

	public bool GetSoundEnabled()
	{
		return IcecreamSaveDataManager.SoundEnabled;
	}

	public void SetSoundEnabled(bool on)
	{
		IcecreamSaveDataManager.SoundEnabled = on;
		// Volume is all or nothing: enabled gives 1, disabled gives 0.
		AudioVolumeControl.SetSoundVolume((!on) ? 0 : 1);
		IcecreamSaveDataManager.Save();
	}

	public bool GetMusicEnabled()
	{
		return IcecreamSaveDataManager.MusicEnabled;
	}

	public void SetMusicEnabled(bool on)
	{
		IcecreamSaveDataManager.MusicEnabled = on;
		AudioVolumeControl.SetMusicVolume((!on) ? 0 : 1);
		IcecreamSaveDataManager.Save();
	}

	public void CloseParentsPage()
	{
		// Closing the parents page returns to the intro scene.
		SceneStepManager.GoToScene(SceneType.IntroScene, 0f);
	}

	public void OpenParentsPageLandscape()
	{
		GameSceneLoader.LoadParentsPageLandscape();
	}

	public void OpenParentsPagePortrait()
	{
		GameSceneLoader.LoadParentsPagePortrait();
	}

	public void ClosePromoPage()
	{
	}

	public void OpenPromoPage()
	{
	}

	public bool IsOnScreenPromoPage()
	{
		return true;
	}

	public string GetGooglePlayFlurryKey()
	{
		return "YOUR_GOOGLE_PLAY_FLURRY_KEY";
	}

	public string GetIOSFlurryKey()
	{
		return "YOUR_IOS_FLURRY_KEY";
	}

	public string GetSamsungFlurryKey()
	{
		return string.Empty;
	}

	public string GetAmazonFlurryKey()
	{
		return "YOUR_AMAZON_FLURRY_KEY";
	}

	public string GetOfficeFlurryKey()
	{
		return "YOUR_OFFICE_FLURRY_KEY";
	}

	public string GetToysRUsFlurryKey()
	{
		return string.Empty;
	}

	public void EnableTestMode()
	{
		if (this.OnEnableTestMode != null)
		{
			this.OnEnableTestMode();
		}
	}

	public bool GetInAppPurchaseEnabled()
	{
		return false;
	}

	public void SetInAppPurchaseEnabled(bool on)
	{
	}

	public bool HasCustomToggle()
	{
		return false;
	}

	public bool GetCustomToggleEnabled()
	{
		return false;
	}

	public void SetCustomToggleEnabled(bool on)
	{
	}

	public bool IsApplicationBusy()
	{
		// Reports busy while CustomLoader is loading.
		return CustomLoader.loading;
	}
}
