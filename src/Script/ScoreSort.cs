/*
 * JSON wrapper for one leaderboard's score list, kept highest first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ScoreSort {

	//排行榜列表
	public List<Score> scorelist;

	public ScoreSort(){

	}
}
