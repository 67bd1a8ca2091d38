/*
 * Gives game code one place for native device features: alerts, text prompts and progress dialogs
 * through EtceteraAndroid, the iOS badge count, connectivity and screen checks, and Android memory
 * and market queries over JNI. A single component instance, found in the scene or created on
 * demand, subscribes to the Etcetera Android manager's events in Awake and unsubscribes in
 * OnDestroy. Those callbacks rebroadcast the user's input through Messenger under GameEvents
 * names, so callers open a dialog or prompt with a static method and listen for the matching event
 * instead of getting a return value.
 */
using System;
using UnityEngine;

public class NativePlatformHelper : MonoBehaviour
{
    private static NativePlatformHelper _instance = null;
    private static readonly object _lock = new object( );

    public bool debug = true;

    private NativePlatformHelper( )
    {
    }

    /// <summary>
    /// Lookup runs under _lock so concurrent first reads settle on one instance; it reuses a
    /// NativePlatformHelper already in the scene and creates a new GameObject only when none
    /// exists, whose Awake then subscribes the listeners.
    /// </summary>
    public static NativePlatformHelper Instance
    {
        get
        {
            lock( _lock )
            {
                if( _instance == null )
                {
                    _instance = FindObjectOfType( typeof( NativePlatformHelper ) ) as NativePlatformHelper;
                    if( _instance == null )
                        _instance = new GameObject( "NativePlatformHelper" ).AddComponent<NativePlatformHelper>( );
                }
                return _instance;
            }
        }
    }
    #region events

    void Awake( )
    {
        setUpListeners( );
    }

    void OnDestroy( )
    {
        removeListeners( );
    }

    #endregion

	/// <summary>
	/// Acts only on iOS; on any other platform the call does nothing.
	/// </summary>
	public void SetBadge(int count)
	{
		if(BuildSettings.Platform == Platform.iOS)
		{
			EtceteraBinding.setBadgeCount(count);
		}
	}
	
	/// <summary>
	/// Returns 0 on platforms other than iOS, so callers can't tell an unsupported platform from an
	/// empty badge.
	/// </summary>
	public int GetBadgeCount()
	{
		if(BuildSettings.Platform == Platform.iOS)
			return EtceteraBinding.getBadgeCount();
		return 0;
	}
	
    #region Static Methods

    public static void ShowPleaseWaitBusy( )
    {
        ShowBusyWithBezelAndLabel( "Processing" );
    }

    public static void ShowPurchasingBusy( )
    {
        // Unlike ShowPleaseWaitBusy, this calls the Android progress dialog directly with its own
        // title and message; HideBusy dismisses either one.
        EtceteraAndroid.showProgressDialog( "Processing Purchase", "Please Wait, this may take awhile." );
    }

    public static void HideBusy( )
    {
        HideBuzyIndicator( );
    }

	/// <summary>
	/// For playerNumber 2 this shows title "Player 2", message "Enter Name" and placeholder
	/// "player2" with empty prompt text; the name arrives later through the
	/// NativePlatform_PromptSingleEntry broadcast.
	/// </summary>
	public static void PromptForPlayerName (int playerNumber)
	{
		ShowOneLinePrompt(string.Format ("Player {0}", playerNumber), "Enter Name", string.Format("player{0}", playerNumber));
	}

    public static void ShowDialog( string title, string message, string buttonText )
    {
        ShowNativeDialog( title, message, buttonText );
    }

    public static void ShowDialog( string title, string message, string buttonText, string cancelButtonText )
    {
        ShowNativeDialog( title, message, buttonText, cancelButtonText );
    }

    public static bool CheckForConnectivity( )
    {
        return CheckForConnectivity(false);
    }
	
	/// <summary>
	/// Logs the reachability, then returns false only when the network is NotReachable and silient
	/// is false, after showing an alert; with silient true it returns true with no dialog, whatever
	/// the reachability.
	/// </summary>
	public static bool CheckForConnectivity(bool silient)
	{
		Debug.Log (String.Format ("NativePlatformHelper:CheckForConnectivity:{0}", Application.internetReachability));

        if( Application.internetReachability == NetworkReachability.NotReachable && !silient)
        {
            ShowDialog( "Internet Unavailable", "This feature requires an internet connection. Please check your network settings and try again.", "Ok" );
            return false;
        }
        return true;
    }

    /// <summary>
    /// A 480-pixel-high screen returns 480 at once; on an iOS retina display the height is halved,
    /// e.g. 960 gives 480; every other case returns Screen.height unchanged.
    /// </summary>
    public static int GetScreenSize( )
    {	
		if(Screen.height == 480)
		{
			return 480;
		}
		
        if( BuildSettings.Platform == Platform.iOS )
		{			
            if( DALTETECUtilityBinding.IsRetinaDisplay( ) && Screen.height > 0 )
            {
                return Screen.height/2;
            }
            return Screen.height;
        }

        return Screen.height;
    }

    public static bool IsPad( )
    {
        if( BuildSettings.Platform == Platform.iOS && EtceteraBinding.isPad( ) )
            return true;

        return false;
    }
    #endregion

    #region Callbacks

    /// <summary>
    /// Both prompt cancel events share one handler, so listeners get the same PromptCancelled
    /// broadcast whether a one- or two-field prompt was cancelled.
    /// </summary>
    private void setUpListeners( )
    {
        EtceteraAndroidManager.promptFinishedWithTextEvent += singleFieldPromptTextEntered;
        EtceteraAndroidManager.promptCancelledEvent += promptCancelledEvent;
        EtceteraAndroidManager.twoFieldPromptFinishedWithTextEvent += twoFieldPromptTextEntered;
        EtceteraAndroidManager.twoFieldPromptCancelledEvent += promptCancelledEvent;

        EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
        EtceteraAndroidManager.alertCancelledEvent += alertCancelledEvent;
    }

    /// <summary>
    /// Must mirror setUpListeners exactly, since a handler left on these static events would keep
    /// being called after this component is destroyed.
    /// </summary>
    private void removeListeners( )
    {
        EtceteraAndroidManager.promptFinishedWithTextEvent -= singleFieldPromptTextEntered;
        EtceteraAndroidManager.promptCancelledEvent -= promptCancelledEvent;
        EtceteraAndroidManager.twoFieldPromptFinishedWithTextEvent -= twoFieldPromptTextEntered;
        EtceteraAndroidManager.twoFieldPromptCancelledEvent -= promptCancelledEvent;

        EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
        EtceteraAndroidManager.alertCancelledEvent -= alertCancelledEvent;
    }
    #endregion

    #region Private Methods

    static void ShowNativeDialog( string title, string message, string buttonText )
    {
        EtceteraAndroid.showAlert( title, message, buttonText );
    }

    static void ShowNativeDialog( string title, string message, string buttonText, string cancelButtonText )
    {
        EtceteraAndroid.showAlert( title, message, buttonText, cancelButtonText );
    }

	/// <summary>
	/// The buttons are fixed as OK and Cancel; the result comes back through
	/// singleFieldPromptTextEntered or promptCancelledEvent, not a return value.
	/// </summary>
	public static void ShowOneLinePrompt(string title, string message, string placeholder, string promptText)
    {
        EtceteraAndroid.showAlertPrompt( title, message, placeholder, promptText, "OK", "Cancel" );
    }

    public static void ShowOneLinePrompt(string title, string message, string placeholder)
    {
        ShowOneLinePrompt(title, message, placeholder, string.Empty);
    }

    static void ShowBusyWithBezelAndLabel( string label )
    {
        EtceteraAndroid.showProgressDialog( label, "Please Wait" );
    }

    static void HideBuzyIndicator( )
    {
        EtceteraAndroid.hideProgressDialog( );
    }
    #endregion

    #region CallbacksHandlers

    void promptCancelledEvent( )
    {
		Messenger.Broadcast(GameEvents.NativePlatform_PromptCancelled);
        Debug.Log( "promptCancelled" );
    }

    void singleFieldPromptTextEntered( string text)
    {
		Messenger<string>.Broadcast(GameEvents.NativePlatform_PromptSingleEntry, text);
        Debug.Log( String.Format ("NativePlaformHelper:singleFieldPromptTextEntered:{0}", text ));
    }

    void twoFieldPromptTextEntered( string text1, string text2 )
    {
		Messenger<string, string>.Broadcast(GameEvents.NativePlatform_PromptDoubleEntry, text1, text2);
        Debug.Log(String.Format("NativePlaformHelper:twoFieldPromptTextEntered:{0}:{1}", text1, text2));
    }

    void alertButtonClickedEvent( string positiveButton )
    {
        Debug.Log( "NativePlaformHelper:alertButtonClickedEvent: " + positiveButton );
        Messenger< string >.Broadcast( GameEvents.NativePlatform_DialogClicked, positiveButton );
    }

    /// <summary>
    /// Broadcasts the same PromptCancelled event as a cancelled prompt, so a listener waiting on a
    /// prompt also hears cancelled alerts.
    /// </summary>
    void alertCancelledEvent( )
    {
        Debug.Log( "NativePlaformHelper:alertCancelledEvent" );
        Messenger.Broadcast( GameEvents.NativePlatform_PromptCancelled );
    }

	public enum CPUType
	{
		ArmV6,
		ArmV7
	}
	
	/// <summary>
	/// Reads the current activity from UnityPlayer over JNI and passes it to a static method on a
	/// helper Java class; each using block disposes its Java reference, and the calls need an
	/// Android runtime.
	/// </summary>
	public static long GetAvailMemory()
	{
		long availMem = 0;
		
        using(AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using(AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using(AndroidJavaObject appInfo = new AndroidJavaClass("com.dordetra.unity.ad.DALTETECAppInfo"))
                {
					availMem = appInfo.CallStatic<long>("GetAvailMemory", activity);
                }
            }
        }
		return availMem;
	}
	
	/// <summary>
	/// Follows the same JNI path as GetAvailMemory, calling the helper's HasMarket with the current
	/// activity.
	/// </summary>
	public static bool HasGoogleMarket()
	{
		bool hasMarket = false;
		
        using(AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using(AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using(AndroidJavaObject appInfo = new AndroidJavaClass("com.dordetra.unity.ad.DALTETECAppInfo"))
                {
					hasMarket = appInfo.CallStatic<bool>("HasMarket", activity);
					
                }
            }
        }
		return hasMarket;
	}
    #endregion
}
