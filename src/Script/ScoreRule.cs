/*
 * Scoring rules: the points a level needs, and the points for one ball from a combo count and a
 * time value.
 */
using UnityEngine;

public class ScoreRule{

	private static int initLevelPoint = 11000;

	public ScoreRule(){
	}


	public static int getLevelPoint(int name){
		int back = 0;
		if(name >= 1){
			// Level 1 needs 11000 and each further level 10000 more, e.g. level 3 gives 31000;
			// levels below 1 give 0.
			back = initLevelPoint + (name - 1) * 10000;
		}
		return back;
	}
	
	/// <summary>
	/// 获取球的分数
	/// 每次打到球后，combo数增加
	/// 三个球之内全打散，获得当前combo的最大分数
	/// 三个球之外，减少分数
	/// </summary>
	/// <returns>The ball point.</returns>
	/// <param name="combo">Combo.</param>
	/// <param name="time">Time.</param>
	public static int getBallPoint(int combo, int time){
		// The combo band picks 200, 400, 600, 800 or 1000; time 1 to 16 multiplies it, e.g. combo
		// 12 with time 5 gives 3000, and time of 0 or less pays it once.
		int back = 0;
		if(combo <= 4){
			if(time >= 17){
				back = 17 * 200;
			}else if(time > 0){
				back = time * 200;
			}else{
				back = 200;
			}
		}else if (combo >= 5 && combo <= 9){
			if(time >=17){
				back = 16 * 400;
			}else if(time > 0){
				back = time * 400;
			}else{
				back = 400;
			}
		}else if(combo >= 10 && combo <= 14){
			if(time >= 17){
				back = 17 * 600;
			}else if(time > 0){
				back = time * 600;
			}else{
				back = 600;
			}
		}else if(combo >= 15 && combo <= 19){
			if(time >= 17){
				back = 17 * 800;
			}else if(time > 0){
				back = time * 800;
			}else{
				back = 800;
			}
		}else if(combo >= 20){//取消分数上限
			if(time >= 17){
				back = 17 * 1000;
			}else if(time > 0){
				back = time * 1000;
			}else{
				back = 1000;
			}
		}
		
		return back;
	}
}
