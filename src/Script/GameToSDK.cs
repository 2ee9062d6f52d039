using UnityEngine;

public class GameToSDK{

	public static bool showAd = true;

	public static AndroidJavaObject jo;
	
	public static bool isLogin = false;
	
	private static GameToSDK _instance;

	GameToSDK() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
	}
	
	public static GameToSDK getInstance() {
		if(_instance == null){
			_instance = new GameToSDK();
		}
		return _instance;
	}
	
	/// <summary>
    /// to show the banner ad
    /// </summary>
	public void showBanner(){
		if(showAd){
			jo.Call("showBanner");
		}
	}
	
	/// <summary>
	/// to close the banner ad
	/// </summary>
	public void closeBanner(){
		if(showAd){
			jo.Call("closeBanner");
		}
	}
	
	/// <summary>
    /// play the video ad
    /// </summary>
	public void showVideo(){
		if(showAd){
			jo.Call("showVideo");
		}
	}
	
	/// <summary>
	/// to login in the games
	/// </summary>
	public void login(){
		jo.Call("login");
	}
	public void setLoginState(string loginState){
		isLogin = bool.Parse(loginState);
	}
}
