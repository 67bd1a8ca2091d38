/*
 * Drives the NativeX ad SDK. The first instance to start subscribes to NativeXHandler's static
 * events and initializes NativeXCore with Android and iOS settings; the initialize callback
 * records success, prefetches a featured offer and the end-of-game interstitial and raises
 * eSDKDidInitialize, or retries once on failure. The public show and redeem methods do nothing
 * until that flag is set, and a completed action triggers a fresh fetch of whichever cached ad it
 * used up. Transferred balances are credited to the virtual currency manager.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class NativeXUtils : MonoBehaviour
{
    private static NativeXUtils _instance = null;

    private bool _didInitialize = false;
    private bool _didFeatureLoad = false;
    private bool _didInterstitialLoad = false;
    private NativeXAndroid _android;
	private NativeXiOS _iOS;
    /// <summary>
    /// Counts initialization tries including the first, so the &lt; 2 test in didSDKInititialize
    /// allows exactly one retry.
    /// </summary>
    private int _initAttempts = 1;
    /// <summary>
    /// Holds the device identifier read after initialization; this class only logs it.
    /// </summary>
    private string _deviceId = "n/a";

    #region Events

    /// <summary>
    /// Raised only after a successful initialize, once the prefetches have been requested.
    /// </summary>
    public static event Action eSDKDidInitialize;

    #endregion

    #region Handlers

    public bool DidInitialize     { get { return _didInitialize; } }
    public bool DidFeatureLoad    { get { return _didFeatureLoad; } }
    public bool DidInterstitialLoad{ get { return _didInterstitialLoad; } }
    /// <summary>
    /// Stays null until some instance's Start runs, so reading it earlier yields null.
    /// </summary>
    public static NativeXUtils Instance { get { return _instance; } }
    #endregion

    #region Unity Callbacks

    // Use this for initialization
    void Start()
    {
        Debug.Log ("NXU:NativeX Starting...");
		// The first instance to start becomes the static Instance, and only it hooks up callbacks
		// and starts NativeX, so a transfer is credited once.
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			return;
		}
		EnableCallbacks();
		StartNativeX();
    }

    // Unhooks what EnableCallbacks hooked up, so a destroyed instance no longer hears the SDK.
    void OnDestroy()
    {
        // Removing a handler that was never added has no effect, so a duplicate instance that
        // returned early in Start can also run this.
        NativeXHandler.e_didSDKinitialize     -= didSDKInititialize;
        NativeXHandler.e_didFeaturedOfferLoad -= didFeaturedOfferLoad;
        NativeXHandler.e_didInterstitialLoad  -= didInterstitialLoad;
        NativeXHandler.e_actionCompleted      -= actionComplete;
        NativeXHandler.e_actionFailed         -= actionFailed;
        NativeXHandler.e_userLeavingApplication -= userLeavingApplication;
        NativeXHandler.e_balanceTransfered      -= balanceTransfered;
        NativeXHandler.e_receiptId              -= receiptId;
        NativeXHandler.e_didPerformAction       -= didPerformAction;
    }

    #endregion

    #region NativeX Handler Callbacks

    void EnableCallbacks()
    {        
        NativeXHandler.e_didSDKinitialize     += didSDKInititialize;
        NativeXHandler.e_didFeaturedOfferLoad += didFeaturedOfferLoad;
        NativeXHandler.e_didInterstitialLoad  += didInterstitialLoad;        
        NativeXHandler.e_actionCompleted      += actionComplete;
        NativeXHandler.e_actionFailed         += actionFailed;
        NativeXHandler.e_userLeavingApplication += userLeavingApplication;
        NativeXHandler.e_balanceTransfered      += balanceTransfered;
        NativeXHandler.e_receiptId              += receiptId;
		NativeXHandler.e_didPerformAction		+= didPerformAction;
    }

    // Starts up NativeX at the Initialization place
    void StartNativeX()
    {
        // Both platform configs are built from NativeXSettings and kept in fields so
        // didSDKInititialize can hand the same pair to a retry.
        _android = new NativeXAndroid(NativeXSettings.AppId, NativeXSettings.PackageName, NativeXSettings.AppName, NativeXSettings.Publisher);
        _iOS     = new NativeXiOS    (NativeXSettings.AppId, NativeXSettings.AppName, NativeXSettings.Publisher);
		Debug.Log ("NXU:NativeX - Calling .initialize");
        NativeXCore.initialization( _android, _iOS );
        _deviceId = UnityEngine.SystemInfo.deviceUniqueIdentifier;
        Debug.Log ("NXU:DeviceId: " + _deviceId);
    }

    #endregion
	
	public void ShowFeaturedOffer()
	{
        // Checks the static Instance's flag rather than this object's, so the gate follows
        // whichever component won in Start.
        if( !Instance.DidInitialize )
        {
            Debug.LogError ("NXU:NativeX didn't initialize, not showing FeaturedOffer" );
            return;
        }

		// A cached offer shows at once; otherwise the SDK fetches and shows in one call.
		if (DidFeatureLoad)
		{
			Debug.Log ("NXU:Showing cached Featured Offer.");
			NativeXCore.showFetchedFeaturedOffer();
		}
		else
		{
			Debug.LogWarning ("NXU:Featured Offer not cached, showing non-cached.");
			NativeXCore.showFeaturedOffer();
		}
	}
	
	public void ShowInterstitial(string placement)
	{
        if( !Instance.DidInitialize )
        {
            Debug.LogError ("NXU:NativeX didn't initialize, not showing Interstitial" );
            return;
        }

		// The cached flag only chooses the log line; showInterstitial is called either way with
		// the given placement.
		if(DidInterstitialLoad)
		{
			Debug.Log ("NXU:Showing cached Interstitial.");
		}
		else
		{
			Debug.LogWarning ("NXU:Interstitial not cached, showing non-cached.");
		}
		NativeXCore.showInterstitial( placement );
	}
	
	public void ShowOfferWall()
	{
        if( !Instance.DidInitialize )
        {
            Debug.LogError ("NXU:NativeX didn't initialize, not showing OfferWall" );
            return;
        }
        NativeXCore.showRewardWebOfferwall();
	}
    
    public void RedeemCurrency()
    {
        if ( !Instance.DidInitialize)
        {
            Debug.LogError("NXU:NativeX didn't initialize, unable to RedeemCurrency");
            return;
        }
        NativeXCore.redeemCurrency();
    }
	#region Callbacks
	
	private void didSDKInititialize (bool didInit)
	{
		// Stores the result before branching, so DidInitialize also reads false after a failed
		// attempt.
		_didInitialize = didInit;
		
		if(_didInitialize)
		{
			Debug.Log ("NXU:didSDKInititialize:" + didInit);
			NativeXCore.fetchFeaturedOffer();
			NativeXCore.fetchInterstitial(NativeXAdPlacementKeys.ENDOFGAME);
            NativeXCore.appWasRun();
        
            if( eSDKDidInitialize != null )
                eSDKDidInitialize( );
		}
        else if( _initAttempts < 2 )
        {
            _initAttempts++;
            Debug.LogError ("NXU:didSDKInititialize:" + didInit);
            FlurryHelper.TrackEvent (AnalyticsEvents.NativeX_FailedInitialize);
            NativeXCore.initialization( _android, _iOS );
        }
	}
	
	private void didInterstitialLoad (string obj)
	{
		_didInterstitialLoad = true;
		
		if(!_didInterstitialLoad)
		{
			Debug.LogError ("NXU:didInterstitialLoad:" + obj);
			FlurryHelper.TrackEvent (AnalyticsEvents.NativeX_FailedInterstitialLoad);
		}
		else
		{
			Debug.Log ("NXU:didInterstitialLoad:" + obj);
		}
	}

	private void didFeaturedOfferLoad (bool didLoad)
	{
		_didFeatureLoad = didLoad;
		
		if(!_didFeatureLoad)
		{
			Debug.LogError ("NXU:didFeaturedOfferLoad:" + didLoad);
			FlurryHelper.TrackEvent (AnalyticsEvents.NativeX_FailedFeatureLoad);
		}
		else
		{
			Debug.Log ("NXU:didFeaturedOfferLoad:" + didLoad);
		}
	}

	private void didPerformAction (bool action)
	{
		if(!action)
		{
			Debug.LogError ("NXU:didPerformAction:" + action);
		}
		else
		{
            Debug.Log ("NXU:didPerformAction: " + action);
		}
	}
	
	private void actionFailed (string action)
	{
		NativeXAction naAction = GetAction(action);
        Debug.LogError ("NXU:actionFailed:" + naAction);
    }
	
	private void actionComplete (string action)
	{
		NativeXAction naAction = GetAction(action);
		Debug.Log ("NXU:actionComplete:" + naAction);
		
		// Offerwall completions close the currency dialog before any ad is recached.
		if(naAction == NativeXAction.TYPE_INCENTED_NATIVE_OFFERWALL || 
			naAction == NativeXAction.TYPE_INCENTED_WEB_OFFERWALL)
		{
			DialogDirector.Instance.DismissCurrencyDialog();
		}

		CacheAds(naAction);
	}

	/// <summary>
	/// Clears the matching loaded flag before fetching, so the show methods treat that ad as
	/// uncached until its load callback sets the flag again; other action types fetch nothing.
	/// </summary>
	private void CacheAds (NativeXAction ac)
	{
		Debug.Log ("NXU:CacheAds, " + ac);
		if(ac == NativeXAction.TYPE_NON_INCENTED_INTERSTITIAL)
		{
			Debug.Log ("NXU:Getting and Cacheing next Interstitial");
			_didInterstitialLoad = false;
			NativeXCore.fetchInterstitial(NativeXAdPlacementKeys.ENDOFGAME);
		}
		
		if(ac == NativeXAction.TYPE_INCENTED_FEATURED_ALERT)
		{
			Debug.Log ("NXU:Getting and Cacheing next Offer");
			_didFeatureLoad = false;
			NativeXCore.fetchFeaturedOffer();
		}
	}

	private void userLeavingApplication (bool obj)
	{
		Debug.Log ("NXU:userLeavingApplication:" + obj);
	}
	
	private void receiptId (string obj)
	{
		Debug.Log ("NXU:receiptId:" + obj);
	}
	
	private void balanceTransfered (List<NativeXBalance> balances)
	{
		Debug.Log ("NXU:NativeXUtils: balanceTransfered");
		// Each balance's Amount is credited separately, so a list of two balances adds both.
		foreach(NativeXBalance balance in balances)
		{
			Debug.Log ("NXU:Amout: " + balance.Amount + "-- Display Name: " + balance.DisplayName + 
			           " -- External: " + balance.ExternalCurrencyId + 
			           " -- ID: " + balance.Id);
		    VirtualCurrencyManager.Instance.AddBucks(balance.Amount);
		}
	}

	/// <summary>
	/// Only numeric strings pass TryParse; e.g. "abc" returns TYPE_INVALID without reaching
	/// Enum.Parse, while a numeric string is parsed into the matching enum value, and any parse
	/// exception is logged and mapped to TYPE_INVALID.
	/// </summary>
	public static NativeXAction GetAction(string action)
	{
		int iVal = 0;

        if (!Int32.TryParse(action, out iVal))
        {
            return NativeXAction.TYPE_INVALID;
        }

		try
		{
			return (NativeXAction)Enum.Parse(typeof(NativeXAction), action);
		}
		catch (Exception)
		{
            Debug.LogError ("NXU:Invalid action exception: " + action);
			return NativeXAction.TYPE_INVALID;
		}
	}
    #endregion
}
