/*
 * Serializable record of one game's mode, operation type, reached level and score, stored as JSON.
 */
using UnityEngine;
using System;

[Serializable]
public class Score {
	
	//模式 1为破记录模式
	public int mode;

	//运算模式 1加法2减法3乘法4除法
	public int type;

	//进行到第几关了
	public int checkPoint;

	//分数
	public int score;

	public Score(int mode, int type, int checkPoint, int score){
		this.mode = mode;
		this.type = type;
		this.checkPoint = checkPoint;
		this.score = score;
	}

}
