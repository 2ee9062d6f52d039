// The host's part, as the game's scene files would do it: builds the objects that the scripts
// look up, wires the buttons to the methods they name, and runs the engine's frames for typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Register's builders are stored, not run: SceneManager.Open removes every object of the old scene
/// and then calls the new scene's builder, so each builder makes its whole scene again.
/// </summary>
public static class Host {

	public static void Register(){
		// Each name is both the button's object name and the method it sends to the StartService
		// object; the null parent keeps the buttons at the scene's root.
		SceneManager.scenes["Start"] = () => buttons(common(), null, "modetest", "modeselect", "modefree", "enterRankType", "aboutGame");
		SceneManager.scenes["Game"] = () => buttons(common(), null, "levelplus", "levelsubtract", "levelmultiple", "leveldivide", "backGame");
		SceneManager.scenes["Loading"] = () => {
			common();
			// The fields are filled right after the components exist, which is in time: Engine
			// starts behaviours only after the builder returns, so Loading's Start already sees
			// its slider and text.
			Loading loading = make("Loading", null, typeof(Loading)).GetComponent<Loading>();
			loading.m_Slider = make("m_Slider", loading.gameObject, typeof(Slider)).GetComponent<Slider>();
			loading.m_Slider.maxValue = 100;
			loading.m_Text = make("m_Text", loading.gameObject, typeof(Text)).GetComponent<Text>();
		};
		SceneManager.scenes["Level"] = level;
		SceneManager.scenes["RankType"] = () => buttons(common(), null, "enterRank1", "enterRank2", "backGame");
		SceneManager.scenes["Rank"] = () => {
			GameObject service = common();
			make("ScrollView", null, typeof(Rank));
			GameObject toggles = make("Toggles", null, typeof(SingleToggle));
			foreach(string name in new[] { "plus", "minus", "multiply", "divide" }){
				make(name, toggles, typeof(Toggle));
			}
			// This is set while building, before any behaviour's Start, so the first toggle, plus,
			// starts on; later clicks go through click, which switches the others off.
			toggles.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
			buttons(service, null, "backGame");
		};
		SceneManager.scenes["Guide"] = () => buttons(common(), null, "backGame");
	}

	private static void level(){
		common();
		// Game and the AudioSource share this object, and it is the target of the pause,
		// pause-panel, over-panel and ad-panel buttons, so their messages reach Game.
		GameObject creater = make("Creater", null, typeof(AudioSource), typeof(Game));
		Game game = creater.GetComponent<Game>();
		game.gamePanel = make("gamePanel", null, typeof(AudioSource));
		game.levelText = make("levelText", null, typeof(Text));
		game.targetText = make("targetText", null, typeof(Text));
		game.scoreText = make("scoreText", null, typeof(Text));
		game.timeSlider = make("timeSlider", null, typeof(Slider), typeof(AudioSource));
		game.pauseButton = button("pauseButton", null, creater, "pause");
		game.symbolImage = make("symbolImage", null, typeof(Image), typeof(Animator));
		// A hidden object and all its children are skipped by GameObject.Find and by print, so a
		// panel's buttons can't be clicked until SetActive(true) is called on the panel.
		game.modeText = hidden(make("modeText", null, typeof(Text)));
		game.lifePanel = make("lifePanel", null);
		game.lifeList = new List<GameObject>();
		for(int i = 1; i <= 3; i++){
			game.lifeList.Add(make("life" + i, game.lifePanel, typeof(Image)));
		}
		game.pausePanel = hidden(make("pausePanel", null));
		buttons(creater, game.pausePanel, "runLevel", "reloadLevel", "exitLevel");
		game.errorPanel = hidden(make("errorPanel", null));
		game.overPanel = hidden(make("overPanel", null));
		game.finsorttext = make("finsorttext", game.overPanel, typeof(Text));
		game.finleveltext = make("finleveltext", game.overPanel, typeof(Text));
		game.finscoretext = make("finscoretext", game.overPanel, typeof(Text));
		buttons(creater, game.overPanel, "overReloadLevel", "overExitLevel");
		game.adPanel = hidden(make("adPanel", null));
		game.goldText = make("goldText", game.adPanel, typeof(Text));
		game.noGoldText = hidden(make("noGoldText", game.adPanel, typeof(Text)));
		buttons(creater, game.adPanel, "gameReliveAd", "gameRelive", "gameReliveCancel");
		game.winGo = make("winGo", null, typeof(AudioSource));
		game.loseGo = make("loseGo", null, typeof(AudioSource));
		game.errorGo = make("errorGo", null, typeof(AudioSource));
		game.deadGo = make("deadGo", null, typeof(AudioSource));
	}

	//every scene has the SDK's object and the menus' service
	private static GameObject common(){
		// The object must be named SDK, because AndroidJavaObject.UnitySendMessage and the logout
		// command find it by that name; SendMessage then reaches both Sdk and Logout on it.
		make("SDK", null, typeof(Sdk), typeof(Logout));
		return make("StartService", null, typeof(StartService));
	}

	private static GameObject make(string name, GameObject parent, params Type[] components){
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent?.transform);
		return go;
	}

	private static GameObject hidden(GameObject go){
		go.SetActive(false);
		return go;
	}

	private static void buttons(GameObject target, GameObject parent, params string[] methods){
		foreach(string method in methods){
			button(method, parent, target, method);
		}
	}

	//a button of the scene calls the method it names
	private static GameObject button(string name, GameObject parent, GameObject target, string method){
		GameObject go = make(name, parent, typeof(Button));
		// SendMessage tries the method by reflection on each MonoBehaviour of the target, and a
		// name that none of them has does nothing.
		go.GetComponent<Button>().onClick.AddListener(() => target.SendMessage(method));
		return go;
	}

	public static void Command(string line){
		// Splitting into at most two parts keeps the rest whole: "click life1" gives ["click",
		// "life1"], and an empty line gives [""], which falls to the help text.
		string[] words = line.Trim().Split(' ', 2);
		if(words[0] == "click" && words.Length == 2){
			click(words[1]);
			// Run(0) still runs one frame, so a scene loaded or a message queued by the click
			// takes effect before print.
			Engine.Run(0);
		}else if(words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)){
			Engine.Run(seconds);
		}else if(words[0] == "logout"){
			AndroidJavaObject.UnitySendMessage("SDK", "logoutSuccess", "");
			Engine.Run(0);
		}else{
			Console.WriteLine("commands: click NAME, wait SECONDS, logout, quit");
			return;
		}
		print();
	}

	private static void click(string name){
		// Find returns the first active object of that name in creation order, so of two objects
		// with the same name only the earlier one is clicked; a Button wins over a Toggle on the
		// same object.
		GameObject go = GameObject.Find(name);
		Button button = go?.GetComponent<Button>();
		Toggle toggle = go?.GetComponent<Toggle>();
		if(button != null){
			button.onClick.Invoke();
		}else if(toggle != null){
			//the toggles of a group: the one clicked goes on, the others off
			Transform group = go.transform.parent;
			// The others are turned off before the clicked one goes on; isOn fires onValueChanged
			// only on a change, so clicking the toggle that is already on fires nothing for it.
			for(int i = 0; i < group.childCount; i++){
				Toggle other = group.GetChild(i).GetComponent<Toggle>();
				if(other != null && other != toggle){
					other.isOn = false;
				}
			}
			toggle.isOn = true;
		}else{
			Console.WriteLine("nothing to click: " + name);
		}
	}

	private static void print(){
		Console.WriteLine(SceneManager.GetActiveScene().name + ":");
		foreach(GameObject go in SceneManager.GetActiveScene().GetRootGameObjects()){
			print(go.transform, "  ");
		}
	}

	private static void print(Transform transform, string indent){
		GameObject go = transform.gameObject;
		if(!go.activeSelf){
			return;
		}
		string line = indent + go.name;
		Text text = go.GetComponent<Text>();
		Slider slider = go.GetComponent<Slider>();
		Toggle toggle = go.GetComponent<Toggle>();
		if(text != null){
			line += " \"" + text.text + "\"";
		}
		if(slider != null){
			// "0.#" drops a zero fraction and keeps one decimal: 40 prints 40 and 42.56 prints
			// 42.6, so a slider line reads like "42.6/100".
			line += " " + slider.value.ToString("0.#", CultureInfo.InvariantCulture) + "/" + slider.maxValue;
		}
		if(toggle != null){
			line += toggle.isOn ? " [on]" : " [off]";
		}
		Console.WriteLine(line);
		for(int i = 0; i < transform.childCount; i++){
			print(transform.GetChild(i), indent + "  ");
		}
	}
}
