using UnityEngine;
using UnityEngine.UI;

public class GameBall : MonoBehaviour {

	public Game game;

	public int speed = 100;

	public int lowSpeed = 50;

    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// 球正式发射
	/// </summary>
	public void OnRun() {
	}

	/// <summary>
	/// Fired by the end event of the rise clip; game is set in addAnimation right after this
	/// component is added.
	/// </summary>
	public void OnComplete() {
		if(game != null) {
			game.removeBall(gameObject);
		}
	}
}
