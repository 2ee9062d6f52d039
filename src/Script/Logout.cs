using UnityEngine;
using UnityEngine.SceneManagement;

public class Logout : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}	
	
	
	/// <summary>
	/// This method is automatically called when logout successfully.
	/// </summary>
	/// <param name="str">String.</param>
	public void logoutSuccess(string str){
		Scene scene = SceneManager.GetActiveScene();
		// Loads Start only when it is not already active, so a logout on the start screen does not
		// reload it.
		if(!"Start".Equals(scene.name)){
			SceneManager.LoadScene("Start");
		}
		GameToSDK.getInstance().setLoginState("false");
	}
	
	public void loginState(string str){
		// Any other value is dropped rather than forwarded.
		if("false".Equals(str) || "true".Equals(str)){
			GameToSDK.getInstance().setLoginState(str);
		}
	}
	
	
	/// <summary>
	/// This method is automatically called when watch video ad completed.
	/// </summary>
	/// <param name="s">S.</param>
	public void videoComplete(string s){		
		// Needs an object named Creater with a Game component in the active scene.
		Game game = GameObject.Find("Creater").GetComponent<Game>();
		game.addGold();
		
	}
}
