/*
 * Stores scores in PlayerPrefs as JSON: a game's current result sits under one key until
 * saveHistoryScore moves it into a top-ten board chosen by mode and type and then clears it;
 * readers rebuild the same keys to fetch boards.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreManaer : MonoBehaviour {

	private static string currentKey = "currentKey";
	private static string scoreKey = "scoreKey";
	/// <summary>
	/// 记录当前分数
	/// </summary>
	/// <param name="score">Score.</param>
	public static void saveCurrentScore(int mode, int type, int name, int score){
		Score now = new Score (mode, type, name, score);
		string value = JsonUtility.ToJson (now);
		PlayerPrefs.SetString (currentKey, value);
	}
	
	/// <summary>
	/// 记录历史分数
	/// 如果有当前分数，则进行记录
	/// 并清除当前分数
	/// </summary>
	public static int saveHistoryScore(){
		int back = 0;
		// GetString returns an empty string for a missing key, so the length check skips when
		// nothing was saved.
		string current = PlayerPrefs.GetString (currentKey);
		if(current != null && current.Length>0){
			Score score = JsonUtility.FromJson<Score>(current);
			if(score.score > 0){
				//保存当前分数到历史中去
				back = saveScore(score);
			}
		}
		// Cleared even for zero scores or no data, so a second call cannot record the same game
		// again.
		PlayerPrefs.DeleteKey(currentKey);
		
		return back;
	}
	
	/// <summary>
	/// 清除所有存档
	/// 用于测试
	/// </summary>
	public static void clearAll(){
		PlayerPrefs.DeleteAll ();
	}

	//保存当前分数到排行榜中去
	private static int saveScore(Score score){

		string key = scoreKey;

		// Modes 1 and 2 split boards by type, e.g. mode 2 type 3 uses "scoreKey2_3"; mode 3 has
		// one board "scoreKey3"; other modes share the bare key.
		if (score.mode == 1) {

			key = scoreKey + score.mode+"_" + score.type;
		}else if(score.mode == 2){
			key = scoreKey + score.mode+"_" + score.type;
			
		}else if(score.mode == 3){
			key = scoreKey + score.mode;
		}

		int back = 0;
		ScoreSort scoreSort = getScoreSort (key);
		if (scoreSort != null && scoreSort.scorelist != null && scoreSort.scorelist.Count>0){
			int location = -1;
			for(int i = 0;i<scoreSort.scorelist.Count;i++){
				Score one = scoreSort.scorelist[i];
				// Ties go ahead of equal scores, e.g. board 500,300,100 with a new 300 inserts at
				// index 1 and returns rank 2.
				if (score.score >= one.score){
					location = i;
					back = i+1;
					break;
				}
			}
			// A score lower than every entry is appended; on a full board it becomes eleventh,
			// keeps rank 0 and is trimmed off below.
			if(location == -1){
				scoreSort.scorelist.Add(score);
				if(scoreSort.scorelist.Count <= 10){
					back = scoreSort.scorelist.Count;
				}
			}else{
				scoreSort.scorelist.Insert(location,score);
			}
			//存储文件，限制数量为10条
			if(scoreSort.scorelist.Count>=11){
				scoreSort.scorelist.RemoveRange(10,scoreSort.scorelist.Count-10);
			}
			string value = JsonUtility.ToJson(scoreSort);
			PlayerPrefs.SetString(key, value);
		}else{
			scoreSort = new ScoreSort();
			scoreSort.scorelist = new List<Score>();
			scoreSort.scorelist.Add(score);
			back = 1;
			
			//存储文件，限制数量为10条
			if(scoreSort.scorelist.Count>=11){
				scoreSort.scorelist.RemoveRange(10,scoreSort.scorelist.Count-10);
			}
			string value = JsonUtility.ToJson(scoreSort);
			PlayerPrefs.SetString(key, value);
		}

		return back;
	}
	/// <summary>
	/// 获得自由模式总排行榜
	/// </summary>
	/// <returns>The score sort.</returns>
	public static ScoreSort getScoreSort(){
		string key = scoreKey + 3;

		return getScoreSort (key);
	}
	
	/// <summary>
	/// 获得精确模式选择类型的排行榜
	/// </summary>
	/// <returns>The score select sort.</returns>
	public static ScoreSort getScoreSelectSort(int type){
		string key = scoreKey + 2 + "_" + type;
		
		return getScoreSort (key);
	}

	/// <summary>
	/// 获取排行榜
	/// </summary>
	/// <returns>The score sort.</returns>
	/// <param name="key">Key.</param>
	public static ScoreSort getScoreSort(string key){
		// Returns null when no board is stored under the key.
		ScoreSort goal = null;
		string json = PlayerPrefs.GetString(key);
		if(json != null &&json.Length>0){
			goal = JsonUtility.FromJson<ScoreSort>(json);
		}
		return goal;
	}
}
