/*
 * Lazily created shared holder for the scene name the loading screen loads.
 */
using UnityEngine;

public class Global {

	private static Global instance;

	public string loadingName = "Level";

	public Global(){

	}

	public static Global GetInstance(){
		if(instance == null){
			instance = new Global();
		}
		return instance;
	}
}
