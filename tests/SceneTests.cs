/*
 * Walks through the menus, the loading screen, the rank boards and signing out, using the scenes
 * the example registers and the same commands a player types. open() is the shared reset that the
 * level tests also use; text() and scene read what is on screen. Replies to sign-in and ads arrive
 * through the engine's message queue, so their effects appear a frame after the call.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests {

	//a new game on the example's Start scene, nothing saved
	public static void open(bool signedIn){
		ScoreManaer.clearAll();
		Time.timeScale = 1;
		Host.Register();
		SceneManager.LoadScene("Start");
		Engine.Run(0.05f);
		GameToSDK.isLogin = signedIn;
	}

	public static string scene => SceneManager.GetActiveScene().name;

	public static string text(string name){
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	[Fact]
	public void aButtonWhileSignedOutSignsInThenEachModeReachesLevel(){
		open(false);
		// While signed out, each button only signs in: the scene stays Start, and the login reply
		// sets isLogin.
		foreach(string name in new[] { "modetest", "modeselect", "modefree", "enterRankType", "aboutGame" }){
			GameToSDK.isLogin = false;
			Host.Command("click " + name);
			Assert.Equal("Start", scene);
			Assert.True(GameToSDK.isLogin);
		}
		Host.Command("click modefree");
		Assert.Equal("Loading", scene);
		Host.Command("wait 3");
		Assert.Equal("Level", scene);
		Assert.Equal("3", PlayerPrefs.GetString("mode"));
		Assert.Equal("Pictures/symbol1", GameObject.Find("symbolImage").GetComponent<Image>().sprite.name);

		// Run(0) is one frame, which is enough for Start to be rebuilt.
		SceneManager.LoadScene("Start");
		Engine.Run(0);
		Host.Command("click modeselect");
		Assert.Equal("Game", scene);
		Host.Command("click leveldivide");
		Host.Command("wait 3");
		Assert.Equal("Level", scene);
		Assert.Equal("2", PlayerPrefs.GetString("mode"));
		// leveldivide opens mode 2 with the symbol for operation 4.
		Assert.Equal("Pictures/symbol4", GameObject.Find("symbolImage").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void loadingShowsAHundredPercentBeforeLevelOpens(){
		open(true);
		Host.Command("click modefree");
		string shown = null;
		// The text is read before each frame, so shown holds the last value Loading displayed. The
		// loop stops after at most 600 frames.
		for(int frame = 0; frame < 600 && scene == "Loading"; frame++){
			shown = text("m_Text");
			Engine.Run(0);
		}
		Assert.Equal("100%", shown);
		Assert.Equal("Level", scene);
	}

	private static string row(int index){
		// Joins a row's cell texts with spaces, so the first entry saved at level 4 with 700
		// points reads "1 4 700".
		Transform item = GameObject.Find("ScrollView").transform.GetChild(index);
		return string.Join(" ", Enumerable.Range(0, item.childCount).Select(i => item.GetChild(i).GetComponent<Text>().text));
	}

	[Fact]
	public void rankBoardsShowTheSavedScoresAndATogglePicksTheOperation(){
		open(true);
		ScoreManaer.saveCurrentScore(3, 2, 4, 700);
		ScoreManaer.saveHistoryScore();
		ScoreManaer.saveCurrentScore(2, 1, 2, 300);
		ScoreManaer.saveHistoryScore();
		ScoreManaer.saveCurrentScore(2, 3, 5, 900);
		ScoreManaer.saveHistoryScore();

		Host.Command("click enterRankType");
		Host.Command("click enterRank2");
		Host.Command("wait 0.1");
		Assert.Equal("Rank", scene);
		// enterRank2 shows the mode 3 board, which has no operation toggles.
		Assert.Equal("1 4 700", row(0));
		Assert.Equal("", row(1));
		Assert.Null(GameObject.Find("Toggles"));

		Host.Command("click backGame");
		Assert.Equal("Start", scene);
		Host.Command("click enterRankType");
		Host.Command("click enterRank1");
		Host.Command("wait 0.1");
		Assert.Equal("1 2 300", row(0));
		// multiply switches to the board for operation 3, where 900 was saved.
		Host.Command("click multiply");
		Assert.Equal("1 5 900", row(0));
		Host.Command("click backGame");
		Assert.Equal("Start", scene);
	}

	[Fact]
	public void logoutReturnsToStartSignedOutAndTheBannerFollowsTheScenes(){
		open(true);
		// The banner messages are written to the console, so the console is captured here and
		// restored in finally even if a step throws.
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			Host.Command("click aboutGame");
			Host.Command("wait 0.1");
			Assert.Equal("Guide", scene);
			Host.Command("logout");
			Host.Command("wait 0.1");
		} finally {
			Console.SetOut(console);
		}
		Assert.Equal("Start", scene);
		Assert.False(GameToSDK.isLogin);
		string[] banner = output.ToString().Split('\n').Where(line => line.StartsWith("(the banner")).ToArray();
		// Split('\n') can leave a trailing '\r', so TrimEnd strips it together with the ')'.
		Assert.Equal(new[] { "closes", "shows", "closes", "shows" }, banner.Select(line => line.Split(' ')[2].TrimEnd(')', '\r')));
	}
}
