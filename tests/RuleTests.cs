/*
 * Checks the game's rules without any scene: how levels are drawn, advanced and taken back, which
 * pairs make a target, how points are worked out, how high scores are ranked and kept, how candies
 * are spent and how bubbles are laid out. xUnit builds a new instance for each test, so the
 * constructor wipes the saved scores before every test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

//the engine and the saved settings are shared: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests {

	public RuleTests(){
		ScoreManaer.clearAll();
	}

	[Fact]
	public void getLevelGivesARightFirstPairAndMoreNumbersAsTheLevelRises(){
		int[] names = { 1, 8, 16, 32 };
		int[] counts = { 3, 5, 7, 9 };
		for(int type = 1; type <= 4; type++){
			for(int i = 0; i < names.Length; i++){
				for(int n = 0; n < 20; n++){
					Level level = LevelManager.getLevel(names[i], 1, type, 2);
					Assert.Equal(counts[i], level.numList.Count);
					Assert.True(level.valid(level.numList[0], level.numList[1]), type + ": " + string.Join(",", level.numList) + " for " + level.result);
				}
			}
		}
	}

	[Fact]
	public void getNextAndGetFrontMoveTheQuestionTheLevelAndTheFreeModeOperation(){
		// A level has five questions: question 4 goes on to 5, and question 5 goes to the first
		// question of the next level.
		Level next = LevelManager.getNext(LevelManager.getLevel(2, 4, 1, 2), 2);
		Assert.Equal((2, 5, 1), (next.name, next.qindex, next.type));
		next = LevelManager.getNext(next, 2);
		Assert.Equal((3, 1, 1), (next.name, next.qindex, next.type));
		// In mode 3 the operation moves with the level, so leaving type 4 wraps round to type 1.
		next = LevelManager.getNext(LevelManager.getLevel(2, 5, 4, 3), 3);
		Assert.Equal((3, 1, 1), (next.name, next.qindex, next.type));

		// Going back opens the level below at its first question. In mode 3, type 1 wraps back to
		// 4; in mode 1 the type stays the same; level 1 stays at level 1.
		Level front = LevelManager.getFront(LevelManager.getLevel(3, 2, 1, 3), 3);
		Assert.Equal((2, 1, 4), (front.name, front.qindex, front.type));
		front = LevelManager.getFront(LevelManager.getLevel(3, 2, 2, 1), 1);
		Assert.Equal((2, 1, 2), (front.name, front.qindex, front.type));
		front = LevelManager.getFront(LevelManager.getLevel(1, 3, 3, 3), 3);
		Assert.Equal((1, 1, 3), (front.name, front.qindex, front.type));
	}

	[Fact]
	public void validTakesADifferenceOrAQuotientEitherWayAndRefusesAWrongPair(){
		// Type 1 adds (3 + 4 = 7), type 2 subtracts, type 3 multiplies and type 4 divides. Types 2
		// and 4 accept the numbers in either order.
		Assert.True(target(1, 7).valid(3, 4));
		Assert.False(target(1, 7).valid(3, 5));
		Assert.True(target(2, 3).valid(8, 5));
		Assert.True(target(2, 3).valid(5, 8));
		Assert.False(target(2, 3).valid(8, 4));
		Assert.True(target(3, 12).valid(3, 4));
		Assert.False(target(3, 12).valid(2, 5));
		Assert.True(target(4, 3).valid(12, 4));
		Assert.True(target(4, 3).valid(4, 12));
		Assert.False(target(4, 3).valid(8, 2));
		// 7 and 2 are refused for a quotient of 3, even though integer division of 7 by 2 gives 3.
		Assert.False(target(4, 3).valid(7, 2));
		Assert.False(target(4, 3).valid(2, 7));
	}

	private static Level target(int type, int result){
		return new Level { type = type, result = result };
	}

	[Fact]
	public void scoreRuleGivesLevelPointsAndBallPointsByComboBand(){
		// Level points are 0 for level 0, 11000 for level 1 and 31000 for level 3. Ball points are
		// a rate times a factor taken from the second argument. The rate rises with the combo
		// band: 200 for combos 1 and 4, 400 at 5, 600 at 14, 800 at 15 and 1000 at 30.
		Assert.Equal(0, ScoreRule.getLevelPoint(0));
		Assert.Equal(11000, ScoreRule.getLevelPoint(1));
		Assert.Equal(31000, ScoreRule.getLevelPoint(3));
		Assert.Equal(17 * 200, ScoreRule.getBallPoint(1, 25));
		Assert.Equal(5 * 200, ScoreRule.getBallPoint(4, 5));
		Assert.Equal(200, ScoreRule.getBallPoint(1, 0));
		Assert.Equal(16 * 400, ScoreRule.getBallPoint(5, 20));
		Assert.Equal(3 * 600, ScoreRule.getBallPoint(14, 3));
		Assert.Equal(800, ScoreRule.getBallPoint(15, 0));
		Assert.Equal(17 * 1000, ScoreRule.getBallPoint(30, 17));
	}

	[Fact]
	public void historyScoreGoesOnTheBoardOfItsModeAndTypeBestFirstTenAtMost(){
		// saveCurrentScore takes the mode, operation, level and score. saveHistoryScore files that
		// score and returns its 1-based rank, or 0 when it is not placed.
		ScoreManaer.saveCurrentScore(2, 1, 3, 500);
		Assert.Equal(1, ScoreManaer.saveHistoryScore());
		// A second call with no new score adds nothing: the board later holds 500 only once.
		Assert.Equal(0, ScoreManaer.saveHistoryScore());
		ScoreManaer.saveCurrentScore(2, 1, 5, 900);
		Assert.Equal(1, ScoreManaer.saveHistoryScore());
		ScoreManaer.saveCurrentScore(2, 1, 2, 300);
		Assert.Equal(3, ScoreManaer.saveHistoryScore());
		ScoreManaer.saveCurrentScore(2, 2, 1, 100);
		ScoreManaer.saveHistoryScore();
		ScoreManaer.saveCurrentScore(3, 4, 2, 300);
		ScoreManaer.saveHistoryScore();
		// A score of 0 is not placed.
		ScoreManaer.saveCurrentScore(3, 1, 2, 0);
		Assert.Equal(0, ScoreManaer.saveHistoryScore());

		// getScoreSelectSort(type) is the mode 2 board for one operation, and getScoreSort() is
		// the mode 3 board.
		Assert.Equal(new[] { 900, 500, 300 }, ScoreManaer.getScoreSelectSort(1).scorelist.Select(s => s.score));
		Assert.Equal(5, ScoreManaer.getScoreSelectSort(1).scorelist[0].checkPoint);
		Assert.Equal(new[] { 100 }, ScoreManaer.getScoreSelectSort(2).scorelist.Select(s => s.score));
		Assert.Equal(new[] { 300 }, ScoreManaer.getScoreSort().scorelist.Select(s => s.score));

		// Nine scores from 1001 to 1009 make twelve candidates. Only the best ten are kept, so 500
		// and 300 drop off, 900 comes last, and 200 gets no place.
		for(int i = 1; i <= 9; i++){
			ScoreManaer.saveCurrentScore(2, 1, 1, 1000 + i);
			ScoreManaer.saveHistoryScore();
		}
		ScoreManaer.saveCurrentScore(2, 1, 1, 200);
		Assert.Equal(0, ScoreManaer.saveHistoryScore());
		List<Score> board = ScoreManaer.getScoreSelectSort(1).scorelist;
		Assert.Equal(10, board.Count);
		Assert.Equal(1009, board[0].score);
		Assert.Equal(900, board[9].score);
	}

	[Fact]
	public void costGoldIsRefusedWhenTheBalanceIsShort(){
		GoldManager.addGold(30);
		GoldManager.addGold(20);
		// A refused cost leaves the balance unchanged.
		Assert.False(GoldManager.costGold(60));
		Assert.Equal(50, GoldManager.gold());
		Assert.True(GoldManager.costGold(50));
		Assert.Equal(0, GoldManager.gold());
	}

	[Fact]
	public void createBallGivesEachNumberABallOfItsOwnPictureApartAndBelowTheScreen(){
		// Level 32 draws nine numbers. Each number gets a bubble with its own picture, starts at
		// or below y = -700, and lies more than 280 from every other bubble.
		Level level = LevelManager.getLevel(32, 1, 1, 3);
		List<int> numbers = level.numList.OrderBy(n => n).ToList();
		List<Ball> balls = BallManager.createBall(level);
		Assert.Equal(numbers, balls.Select(b => b.number).OrderBy(n => n));
		Assert.Equal(9, balls.Select(b => b.picName).Distinct().Count());
		foreach(Ball a in balls){
			Assert.True(a.position.y <= -700);
			foreach(Ball b in balls.Where(b => b != a)){
				Assert.True(Mathf.Sqrt(Mathf.Pow(a.position.x - b.position.x, 2) + Mathf.Pow(a.position.y - b.position.y, 2)) > 280);
			}
		}
	}
}
