/*
 * Deployment and build setting enumerations, plus a tracking interface that logs named events,
 * optionally with string key-value parameters, and starts and stops timed events.
 */
using System.Collections.Generic;
using UnityEngine;

    public enum DeploymentPlatform
	{
		Google,
		iOS,
		Amazon,
		Samsung,
		ToysRUs,
		Other,
		WindowsPhone,
		WindowsStore,
		WindowsUniversal,
        AmazonFreeTime,
        iOSShopDemo,
        Android360,
        KDDITest,
        KDDILive,
		AppPass_softbank,
        AppPass_sprint,
        All
    }

    /// <summary>
    /// Disabled is declared first, so an unset IAPMode defaults to Disabled.
    /// </summary>
    public enum IAPMode
    {
        Disabled,
        Enabled
    }

    public enum OverlayMode
    {
        Full,
        NoAdverts,    
        NoAdvertsNoExternals,
        NoAdvertsNoExternalsNoTracking,
        Disabled
    }

    public enum OBBMode
    {
        None,
        TextAsset,
        Unity
    }

    public enum VersionControlSystem
    {
        NONE,
        SVN,
        GIT
    }

    public enum CsTrackingParams
    {
		GameID,
		TileID,
        On
    }

/// <summary>
/// Common interface for logging.
/// </summary>
    public interface ICsTracking
    {
        // Event Logging
        void LogEvent(string e);
        void StartTimedEvent(string e);
        /// <summary>
        /// Stopping takes only the event name, with no parameter dictionary, even when the event
        /// was started with one.
        /// </summary>
        void StopTimedEvent(string e);     

        void LogEvent(string e, Dictionary<string, string> pars);
        void StartTimedEvent(string e, Dictionary<string, string> pars);
    }
