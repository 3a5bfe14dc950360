// Stand-in for the UniShare social sign-in and share plug-in (Facebook, OauthWebView): a sign-in
// service is not rebuilt. Authorize answers at once, sharing always fails (there is no network
// here), and the web view only prints the address it would open.
using System;
using UnityEngine;

namespace UniShare
{
	public enum ReturnType { SUCCESS, FAILED }
	public enum PlatformType { Facebook }
	public enum CommandType { Share }

	public class ResponseResult
	{
		public CommandType commandType;
		public PlatformType platformType;
		public ReturnType returnType;
	}
}

public class Facebook
{
	public static readonly Facebook instance = new Facebook();
	public string appKey, appSecret, callbackUrl;
	public event Action<UniShare.ResponseResult> OnCallBack;
	public event Action OnOauthCallBack;

	public void Authorize()
	{
		Debug.Log("Facebook: authorize " + appKey + ", callback " + callbackUrl);
		if (OnOauthCallBack != null) OnOauthCallBack();
	}

	public void ShareWithImage(string image, string name, string link, string caption, string description, string picture)
	{
		Debug.Log("Facebook: share " + name + " " + link + " (no network)");
		if (OnCallBack != null)
			OnCallBack(new UniShare.ResponseResult { commandType = UniShare.CommandType.Share, platformType = UniShare.PlatformType.Facebook, returnType = UniShare.ReturnType.FAILED });
	}
}

public class OauthWebView
{
	public static readonly OauthWebView instance = new OauthWebView();
	public void OpenURL(UniShare.PlatformType platform, string url) { Debug.Log("OauthWebView: open " + platform + " " + url); }
}
