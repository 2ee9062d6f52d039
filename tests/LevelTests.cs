/*
 * Plays the Level scene through its UI in each mode and checks scoring, the next question and
 * level, wrong answers, rising bubbles, the clock, lives, the relive shop, the end panel and
 * pausing. Each test starts with level(), which resets the game through SceneTests.open and then
 * opens Level with a chosen mode and operation. The helpers read the bubbles off gamePanel and
 * pick pairs by asking Level.valid, so the tests hold whatever numbers are drawn. Engine.Run moves
 * in whole 1/60 s frames, so 25.5 s is 1530 frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static SceneTests;

public class LevelTests {

	//the example's Level scene, as the menus leave it for a mode and an operation
	private static void level(int mode, int type){
		open(true);
		PlayerPrefs.SetString("mode", mode + "");
		PlayerPrefs.SetString("type", type + "");
		SceneManager.LoadScene("Level");
		Engine.Run(0.05f);
	}

	/// <summary>
	/// Only children that carry a Button count as bubbles; other children of the panel are left
	/// out.
	/// </summary>
	private static List<GameObject> balls(){
		Transform panel = GameObject.Find("gamePanel").transform;
		return Enumerable.Range(0, panel.childCount).Select(i => panel.GetChild(i).gameObject).Where(go => go.GetComponent<Button>() != null).ToList();
	}

	private static int number(GameObject ball){
		return int.Parse(ball.transform.Find("ballimage/balltext").GetComponent<Text>().text);
	}

	private static float y(GameObject ball){
		return ball.GetComponent<RectTransform>().anchoredPosition.y;
	}

	//two bubbles on the screen that make the target, or that don't
	private static GameObject[] pair(bool right){
		string symbol = GameObject.Find("symbolImage").GetComponent<Image>().sprite.name;
		Level target = new Level { type = symbol[symbol.Length - 1] - '0', result = int.Parse(text("targetText")) };
		List<GameObject> all = balls();
		foreach(GameObject a in all){
			foreach(GameObject b in all.Where(b => b != a && target.valid(number(a), number(b)) == right)){
				return new[] { a, b };
			}
		}
		return null;
	}

	/// <summary>
	/// Run(0) still runs one frame, because Run always runs at least one.
	/// </summary>
	private static void tap(GameObject ball){
		ball.GetComponent<Button>().onClick.Invoke();
		Engine.Run(0);
	}

	/// <summary>
	/// Expects a right pair to be on screen, since right[0] is read without a check.
	/// </summary>
	private static void answer(){
		GameObject[] right = pair(true);
		tap(right[0]);
		tap(right[1]);
	}

	private static int score(){
		return int.Parse(text("scoreText"));
	}

	private static string trigger(GameObject ball){
		return ball.transform.Find("ballimage").GetComponent<Animator>().trigger;
	}

	[Fact]
	public void aRightPairPopsScoresAndBringsTheNextQuestionThenTheNextLevelAndOperation(){
		level(3, 1);
		List<GameObject> before = balls();
		GameObject[] right = pair(true);
		tap(right[0]);
		Vector2 at = right[1].GetComponent<RectTransform>().anchoredPosition;
		tap(right[1]);
		// 3400 is the first answer's points, padded to nine digits.
		Assert.Equal("000003400", text("scoreText"));
		// The pop effect is named after its bubble and sits where the bubble was.
		Vector3 peng = GameObject.Find(right[1].name + "peng").transform.localPosition;
		Assert.Equal((at.x, at.y), (peng.x, peng.y));
		Assert.NotNull(GameObject.Find(right[0].name + "peng"));
		Assert.DoesNotContain(right[0], balls());
		// Three bubbles that were not there before have appeared.
		Assert.Equal(3, balls().Except(before).Count());

		for(int i = 0; i < 4; i++){
			answer();
		}
		// Five right answers finish a level: four at 3400 each and the fifth at 6400, the value of
		// ScoreRule.getBallPoint(5, 20). In free mode the new level also moves the operation on to
		// 2.
		Assert.Equal(4 * 3400 + 6400, score());
		Assert.Equal("关卡 2", text("levelText"));
		Assert.Equal("Pictures/symbol2", GameObject.Find("symbolImage").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void aWrongPairShowsTheErrorAndResetsTheComboAndATappedBubbleUnchooses(){
		level(2, 1);
		GameObject ball = balls()[0];
		tap(ball);
		Assert.Equal("ballselect", trigger(ball));
		tap(ball);
		Assert.Equal("ballfree", trigger(ball));

		int answers = 0;
		GameObject[] wrong = null;
		// The || keeps pair(false) from running until four answers are in, so wrong is set only
		// from then on. Answering goes on while no wrong pair is on screen.
		while(answers < 4 || (wrong = pair(false)) == null){
			answer();
			answers++;
		}
		int before = score();
		tap(wrong[0]);
		tap(wrong[1]);
		Assert.NotNull(GameObject.Find("errorPanel"));
		Assert.Equal("ballfree", trigger(wrong[0]));
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find("errorPanel"));
		answer();
		// The answer after the mistake earns a first answer's 3400. Had the combo carried on, it
		// would be paid at a higher band.
		Assert.Equal(before + 3400, score());
	}

	[Fact]
	public void bubblesRiseAndOneThatLeavesTheTopIsTakenOut(){
		level(3, 1);
		List<GameObject> start = balls();
		// OrderBy(y).Last() takes the bubble that is highest on screen.
		GameObject top = start.OrderBy(y).Last();
		// After 600 frames the bubble is still listed and has risen above -400.
		Engine.Run(10);
		Assert.True(y(top) > -400);
		Engine.Run(14.3f);
		Assert.DoesNotContain(top, balls());
		// Bubbles that leave are not replaced: every bubble left was there at the start.
		Assert.All(balls(), ball => Assert.Contains(ball, start));
	}

	[Fact]
	public void inLevelModeTheTimeRunningOutGoesBackALevel(){
		// Mode 1 is the level mode.
		level(1, 1);
		for(int i = 0; i < 5; i++){
			answer();
		}
		Assert.Equal("关卡 2", text("levelText"));
		// 25.5 s outlasts the clock. In this mode that drops back a level instead of costing a
		// life, and no life panel is shown.
		Engine.Run(25.5f);
		Assert.Equal("关卡 1", text("levelText"));
		Assert.Null(GameObject.Find("lifePanel"));
	}

	[Fact]
	public void livesGoWithTheTimeThenCandiesFromVideosBuyARelive(){
		level(2, 3);
		answer();
		// The first 25.5 s costs one of three lives. The next 51 s costs the other two and opens
		// the relive panel with a balance of 0.
		Engine.Run(25.5f);
		Assert.Null(GameObject.Find("life3"));
		Assert.NotNull(GameObject.Find("life2"));
		Engine.Run(51);
		Assert.NotNull(GameObject.Find("adPanel"));
		Assert.Equal("复活需要50彩虹糖，您的彩虹糖余额为：0", text("goldText"));

		Host.Command("click gameRelive");
		Assert.NotNull(GameObject.Find("noGoldText"));
		Engine.Run(1);
		Assert.Null(GameObject.Find("noGoldText"));
		// Each video's reward comes back a frame after the call, and 3 s per video leaves room for
		// it. After eleven videos the balance reads 100.
		for(int i = 0; i < 11; i++){
			Host.Command("click gameReliveAd");
			Host.Command("wait 3");
		}
		Assert.Equal("复活需要50彩虹糖，您的彩虹糖余额为：100", text("goldText"));
		Host.Command("click gameRelive");
		// The relive costs 50 and restores all three lives.
		Assert.Equal(50, GoldManager.gold());
		Assert.Null(GameObject.Find("adPanel"));
		Assert.NotNull(GameObject.Find("life3"));

		// 76 s uses up the three restored lives. The final 14400 is one 3400 answer plus
		// ScoreRule.getLevelPoint(1), and it ranks first on the board for type 3.
		Engine.Run(76);
		Assert.NotNull(GameObject.Find("overPanel"));
		Assert.Equal("1", text("finsorttext"));
		Assert.Equal("1", text("finleveltext"));
		Assert.Equal("14400", text("finscoretext"));
		Assert.Equal(14400, ScoreManaer.getScoreSelectSort(3).scorelist[0].score);
		Host.Command("click overExitLevel");
		Assert.Equal("Start", scene);
	}

	[Fact]
	public void cancellingTheReliveEndsTheGameAndOverReloadPlaysAgain(){
		level(3, 1);
		answer();
		Engine.Run(76);
		Host.Command("click gameReliveCancel");
		Assert.NotNull(GameObject.Find("overPanel"));
		Assert.Equal("1", text("finsorttext"));
		// getScoreSort() reads the free-mode board, where the game just ended now ranks first.
		Assert.Equal(ScoreManaer.getScoreSort().scorelist[0].score + "", text("finscoretext"));
		Host.Command("click overReloadLevel");
		Host.Command("wait 0.1");
		Assert.Equal("Level", scene);
		Assert.Null(GameObject.Find("overPanel"));
		// The replay starts again at level 1 with its three bubbles.
		Assert.Equal(3, balls().Count);
	}

	[Fact]
	public void pauseStopsTheClockAndReloadOrExitSaveTheScore(){
		level(3, 1);
		answer();
		Host.Command("click pauseButton");
		Slider slider = GameObject.Find("timeSlider").GetComponent<Slider>();
		float value = slider.value;
		Host.Command("wait 5");
		Assert.NotNull(GameObject.Find("pausePanel"));
		// While paused, the clock slider keeps its value for the whole 5 s.
		Assert.Equal(value, slider.value);
		Host.Command("click runLevel");
		Host.Command("wait 1");
		Assert.Null(GameObject.Find("pausePanel"));
		Assert.True(slider.value < value);

		Host.Command("click pauseButton");
		Host.Command("click reloadLevel");
		Assert.Equal("Level", scene);
		// Reloading from the pause panel saves the game: one answer plus getLevelPoint(1).
		Assert.Equal(3400 + 11000, ScoreManaer.getScoreSort().scorelist[0].score);
		Host.Command("wait 0.1");
		Host.Command("click pauseButton");
		Host.Command("click exitLevel");
		Assert.Equal("Start", scene);
		// Exiting saves the reloaded game as well, so the board holds two entries.
		Assert.Equal(2, ScoreManaer.getScoreSort().scorelist.Count);
	}
}
