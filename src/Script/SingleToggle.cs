/*
 * Switches the ranking list between the four operation types. On Start it stays visible only for
 * RankType 1, hides for 2, finds the Rank on the ScrollView object and wires its first four child
 * toggles to types 1 to 4; turning a toggle on fetches that type's list and redraws Rank.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//Toggle事件监听
public class SingleToggle : MonoBehaviour {

	private List<Score> list;

	private Rank rank;

	// Use this for initialization
	void Start () {

		int type = PlayerPrefs.GetInt("RankType");
		if(type == 1){
			this.gameObject.SetActive(true);
		}else if(type == 2){
			this.gameObject.SetActive(false);
		}

		// GameObject.Find only returns active objects, so ScrollView must be active when this
		// runs.
		rank = GameObject.Find("ScrollView").GetComponent<Rank>();

		//加法排行榜
		Toggle plusMarker = transform.GetChild(0).gameObject.GetComponent<Toggle>();
		
		//为开关添加事件
		plusMarker.onValueChanged.AddListener(delegate (bool isOn) {
			OnPlusChangeListener(isOn);
		});

		//减法排行榜
		Toggle minusMarker = transform.GetChild(1).gameObject.GetComponent<Toggle>();
		
		//为开关添加事件
		minusMarker.onValueChanged.AddListener(delegate (bool isOn) {
			OnMinusChangeListener(isOn);
		});

		//乘法排行榜
		Toggle multiplyMarker = transform.GetChild(2).gameObject.GetComponent<Toggle>();
		
		//为开关添加事件
		multiplyMarker.onValueChanged.AddListener(delegate (bool isOn) {
			OnMultiplyChangeListener(isOn);
		});

		//除法排行榜
		Toggle divideMarker = transform.GetChild(3).gameObject.GetComponent<Toggle>();
		
		//为开关添加事件
		divideMarker.onValueChanged.AddListener(delegate (bool isOn) {
			OnDivideChangeListener(isOn);
		});
	}
	
	// Update is called once per frame
	void Update () {

	}


	//加法切换事件
	public void OnPlusChangeListener(bool isOn)
	{
		refresh( isOn,1);
	}

	//减法切换事件
	public void OnMinusChangeListener(bool isOn)
	{
		refresh( isOn,2);
	}

	//乘法切换事件
	public void OnMultiplyChangeListener(bool isOn)
	{
		refresh( isOn,3);
	}

	//除法切换事件
	public void OnDivideChangeListener(bool isOn)
	{
		refresh(isOn,4);
	}

	/// <summary>
	/// 更换榜单显示
	/// </summary>
	private void refresh(bool isOn, int type){
		// Only the toggle switching on redraws, so the off event from the toggle being left
		// changes nothing.
		if (isOn){
			//获取精确模式某个ID的榜单
			ScoreSort sortList = ScoreManaer.getScoreSelectSort(type);
			if(sortList != null && sortList.scorelist != null){
				list = sortList.scorelist;
			}else{
				// With no stored list an empty one is passed, clearing the rows.
				list = new List<Score>();
			}
			rank.initRank(list);
		}
	}

}
