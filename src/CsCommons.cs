using UnityEngine;

/// <summary>
/// Some common callbacks
/// </summary>
	public delegate void OnStepsCompleted();
	/// <summary>
	/// Maps a scene name to the name of the music clip for that scene.
	/// </summary>
	public delegate string MusicClipNameSupplier(string sceneName);
	public delegate void LanguageLoadCallback();

/// <summary>
/// Common interface between the parents page and the app,
/// allowing the initialization and content of both to work off a common config.
/// </summary>
    public interface ICsConnector
    {
        // Some general game information.
        int GetGameId();
        
        // Promotion    ... yes/no
        bool GetShowPromotion();
        /// <summary>
        /// Each getter has a matching setter, so the parents page and the app read and write one
        /// shared setting.
        /// </summary>
        void SetShowPromotion(bool on);

        // Sounds/Music ... yes/no
        bool HasSoundSettings();
		
        bool GetSoundEnabled();
        void SetSoundEnabled(bool on);

        bool GetMusicEnabled();
        void SetMusicEnabled(bool on);

		//HOME
        // Parents Page Commands
		void CloseParentsPage();
		void OpenParentsPageLandscape();
		void OpenParentsPagePortrait();

		//PROMO
		void ClosePromoPage() ;
		void OpenPromoPage() ;

		bool IsOnScreenPromoPage();
		/// Analytics Keys
		
        // Google Play    ... id
		string GetGooglePlayFlurryKey();
		
		// Flurry Key    ... id
		string GetIOSFlurryKey();
		
		// Samsung    ... id
		string GetSamsungFlurryKey();
		
		// Amazon    ... id
		string GetAmazonFlurryKey();
		
		// Office    ... id
		string GetOfficeFlurryKey();
		
		// ToysRUs    ... id
		string GetToysRUsFlurryKey();

        // In App Purchasing

        void EnableTestMode();
        
        bool GetInAppPurchaseEnabled();
        

        void SetInAppPurchaseEnabled(bool on);

        // Custom toggle
        
        bool HasCustomToggle();
        bool GetCustomToggleEnabled();
        void SetCustomToggleEnabled(bool on);
				
		/// <summary>
		/// Either side can check this before acting while the app is busy.
		/// </summary>
		bool IsApplicationBusy();
	}
