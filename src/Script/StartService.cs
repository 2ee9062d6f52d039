/*
 * Button handlers for the start menus: each stores the player's choice in PlayerPrefs, RankType as
 * an int and type and mode as strings, then loads the next scene. Ranking-type, guide and mode
 * entries need GameToSDK.isLogin; without it they start the SDK login and stay on this scene.
 */
using UnityEngine;

public class StartService : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void enterRank1(){
		// History scores are saved before the Rank scene builds its list.
		ScoreManaer.saveHistoryScore ();
		PlayerPrefs.SetInt("RankType",1);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Rank");
	}
	public void enterRank2(){
		ScoreManaer.saveHistoryScore ();
		PlayerPrefs.SetInt("RankType",2);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Rank");
	}

	public void enterRankType(){
		if(GameToSDK.isLogin){
			UnityEngine.SceneManagement.SceneManager.LoadScene ("RankType");
		}else{
			// isLogin is updated through setLoginState, so the player has to press the button
			// again once login succeeds.
			GameToSDK.getInstance().login();
		}
	}

	public void backGame(){
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Start");
	}

	/// <summary>
	/// 加法按钮
	/// </summary>
	public void levelplus(){
		PlayerPrefs.SetString ("type", "1");
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Loading");
	}
	
	/// <summary>
	/// 减法按钮
	/// </summary>
	public void levelsubtract(){
		PlayerPrefs.SetString ("type", "2");
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Loading");
	}
	/// <summary>
	/// 乘法按钮
	/// </summary>
	public void levelmultiple(){
		PlayerPrefs.SetString ("type", "3");
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Loading");
	}
	/// <summary>
	/// 除法按钮
	/// </summary>
	public void leveldivide(){
		PlayerPrefs.SetString ("type", "4");
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Loading");
	}


	/// 单一模式
	public void modetest(){
		if (GameToSDK.isLogin)
		{
			PlayerPrefs.SetString("mode", "1");
			UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
		}else{
			GameToSDK.getInstance().login();
		}
	}

	/// 精确模式
	public void modeselect(){
		if (GameToSDK.isLogin)
		{
			PlayerPrefs.SetString("mode", "2");
			UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
		}else{
			GameToSDK.getInstance().login();
		}
	}

	/// 自由模式
	public void modefree(){
		if (GameToSDK.isLogin)
		{
			PlayerPrefs.SetString("mode", "3");
			// Free mode always starts with type 1; mode 3 is the value for which LevelManager
			// rotates the type after each level.
			PlayerPrefs.SetString("type", "1");
			UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
		}else{
			GameToSDK.getInstance().login();
		}
	}

	public void aboutGame(){
		if (GameToSDK.isLogin)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Guide");
		}else{
			GameToSDK.getInstance().login();
		}
	}
}
