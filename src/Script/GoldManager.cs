/*
 * Keeps the player's gold as one integer in PlayerPrefs under a fixed key, read fresh on every
 * call so the balance persists between sessions.
 */
using UnityEngine;

public class GoldManager {

	private static string currentGoldKey = "currentGoldKey";

	public static int maxAd = 10;

	public static int goldAd = 10;

	public static int life = 50;

	public static int gold(){
		return PlayerPrefs.GetInt(currentGoldKey);
	}


	public GoldManager(){

	}

	public static bool addGold(int gold){
		int value = PlayerPrefs.GetInt (currentGoldKey);
		PlayerPrefs.SetInt (currentGoldKey, value + gold);
		return true;
	}

	public static bool costGold(int gold){
		bool isCost = false;
		int value = PlayerPrefs.GetInt (currentGoldKey);
		// A balance of 8 cannot pay 10: nothing changes and false is returned.
		if(value >= gold){
			PlayerPrefs.SetInt (currentGoldKey, value- gold);
			isCost = true;
		}
		return isCost;
	}

}
