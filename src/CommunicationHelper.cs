/*
 * Turns messenger events into outside actions on Android: opening web pages and composing a
 * contact email. Handlers are registered in Awake and removed in OnDestroy. Each page handler
 * passes one of the serialized URL fields to VisitWeb, which hands it, together with the current
 * activity, to a Java helper.
 */
using UnityEngine;
using System;

public class CommunicationHelper : MonoBehaviour 
{
	
	public string SupportEmail = "support@dordetra.example";
	public string ContactUsEmail = "contact@dordetra.example";
	public string CompanyPage = "http://dordetra.example/";
    public string AndroidUpgradePage = @"http://market.android.com/details?id=com.dordetra.letsbowldeluxe&referrer=utm_source%3Dlite%26utm_medium%3Dphone%26utm_campaign%3Dupgrade";
	public string iOSUpgradePage = "http://itunes.apple.com/us/app/idYOUR_APP_ID?mt=8";
	public string LB2Page = "https://market.android.com/details?id=com.dordetra.letsbowl2";
	
	void Awake () 
	{
		// Registering in Awake and removing the same four delegates in OnDestroy keeps the
		// messenger from calling into a destroyed component.
		Messenger.AddListener(GameEvents.Communication_ContactEmail, SendContactEmail);
		Messenger.AddListener(GameEvents.Communication_ShowCompanyPage, ShowCompanyPage);
		Messenger.AddListener(GameEvents.Communication_ShowUpgradePage, ShowUpgradePage);
		Messenger.AddListener(GameEvents.Communication_ShowLB2Page, ShowLB2Page);

	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}	
	
	
	void OnDestroy()
	{

		Messenger.RemoveListener(GameEvents.Communication_ContactEmail, SendContactEmail);
		Messenger.RemoveListener(GameEvents.Communication_ShowCompanyPage, ShowCompanyPage);
		Messenger.RemoveListener(GameEvents.Communication_ShowUpgradePage, ShowUpgradePage);
		Messenger.RemoveListener(GameEvents.Communication_ShowLB2Page, ShowLB2Page);

	}
	
	void ShowLB2Page()
	{
		VisitWeb(LB2Page);
	}
	
	void ShowCompanyPage()
	{
		VisitWeb(CompanyPage);
	}
	
	void ShowUpgradePage()
	{
		
		string url;
		
		url = CompanyPage;
		// The second assignment replaces the first.
		url = LB2Page;
		VisitWeb(url);
	} 
	
	
	void SendContactEmail()
	{
		string subject 	= "Contact ValnoVo Studios ";
	
		// The eleven leading newlines leave blank room for the user's message above the product
		// name and version line filled from GetProductName and AppInfoHelper.GetVersion.
		string body = string.Format("\n\n\n\n\n\n\n\n\n\n\n{0} Version: {1}", GetProductName(), AppInfoHelper.GetVersion()  );
		EtceteraAndroid.showEmailComposer(ContactUsEmail, subject, body, false);
	}
	
	void VisitWeb(string url)
	{
		//This is where we open the browser for Android
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
				// The Java helper receives the activity and the URL, and the using blocks dispose
				// each Java reference once the call returns.
				using (AndroidJavaObject webHelper = new AndroidJavaClass("com.dordetra.unity.ad.SBSWeb"))
				{
					webHelper.CallStatic("ShowWebPage", jo, url);
				}
            }
        }
		
		
	}
	
	string GetProductName()
	{
		string productName;
		
		// Only the Deluxe build gets the longer product name, and any other ProductVersion falls
		// to the default.
		switch (BuildSettings.Version) 
	    {
			case ProductVersion.Deluxe:
		    	productName = "Let's Bowl Deluxe";
			break;
	  		
			default:
				productName = "Let's Bowl";
			break;
	      
		 }
		
		return productName;
		
	}
}
