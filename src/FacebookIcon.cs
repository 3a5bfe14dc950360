/*
 * Shares the game to Facebook on tap. The first tap registers callbacks and starts authorization.
 * Once onOauthCallback runs, it marks the icon authorized and shares, and later taps share
 * directly. A share reported as failed falls back to opening the feed dialog URL in the in-app web
 * view.
 */
using UnityEngine;
using System;

public class FacebookIcon : MonoBehaviour
{
	bool authorized = false;
	string main = "https://m.facebook.com/dialog/feed?";
	string link = "http://www.zombiegame.example/";
 	string picture = "http://images.zombiegame.example/newsite/images/logo.png";
 	string name= "Zombie Runner";
 	string caption = "App Store";
 	string descr= "Try Zombie Runner now";
 	string redirect_uri = "http://www.zombiegame.example/";
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTouchUpAsButton ()
	{
		// The handlers are taken off before they are added, so repeated touches before authorizing
		// add them once.
		if (!authorized) {
			Facebook.instance.OnCallBack -= this.onCallback;
			Facebook.instance.OnOauthCallBack -= this.onOauthCallback;
			Facebook.instance.OnCallBack += this.onCallback;
			Facebook.instance.OnOauthCallBack += this.onOauthCallback;
			Facebook.instance.appKey = "YOUR_FACEBOOK_APP_ID";
			Facebook.instance.appSecret = "YOUR_FACEBOOK_APP_SECRET";
			Facebook.instance.callbackUrl = redirect_uri;
			Facebook.instance.Authorize ();
		}else
		{
			onOauthCallback();
		}
	}
	
	/// <summary>
	/// Removes the handlers so the shared Facebook instance keeps no delegates pointing at this
	/// destroyed component.
	/// </summary>
	void OnDestroy ()
	{
		Facebook.instance.OnCallBack -= this.onCallback;
		Facebook.instance.OnOauthCallBack -= this.onOauthCallback;
	}
	
	void onCallback (UniShare.ResponseResult res)
	{
		print ("onCallback:" + res + " " + res.commandType + " " + res.platformType + " " + res.returnType);
		if (res.returnType == UniShare.ReturnType.SUCCESS) {
			print ("success");
		} else {
			print ("failure");
		// Builds the feed dialog query from the fields, escaping the name, caption and description
		// text.
		string destination = main + "app_id=" + Facebook.instance.appKey +"&link=" + link +"&picture=" + picture + "&name=" + Uri.EscapeUriString(name) + "&caption=" + Uri.EscapeUriString(caption) + "&description=" + Uri.EscapeUriString(descr) +"&redirect_uri=" + redirect_uri;
		OauthWebView.instance.OpenURL(UniShare.PlatformType.Facebook, destination);
		

		}
	}
	
	void onOauthCallback ()
	{
		print ("onOauthCallback:");
		authorized = true;
		Facebook.instance.ShareWithImage(string.Empty, name, link, caption, descr, picture);
	}
}
