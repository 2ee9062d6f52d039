/*
 * Fills the ranking view with ten alternating-colour rows. On Start it reads RankType from
 * PlayerPrefs: 1 loads getScoreSelectSort(1), 2 loads the overall sort, and any other value leaves
 * the list empty. initRank is public so SingleToggle can redraw the same rows for another list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Rank : MonoBehaviour {

	private List<Score> list = new List<Score>();


	/// <summary>
	/// 首次进入时初始化
	/// </summary>
	void Start () {
		
		initList();

		initRank(list);
	}
	
	private void initList(){
		int type = PlayerPrefs.GetInt("RankType");
		ScoreSort sortList = null;
		if(type == 1){
			sortList = ScoreManaer.getScoreSelectSort(1);
		}else if(type == 2){
			sortList = ScoreManaer.getScoreSort();
		}
		// A missing sort result or list keeps the empty list, so every row is drawn blank.
		if(sortList != null && sortList.scorelist != null){
			list = sortList.scorelist;
		}
	}

	/// <summary>
	/// 初始显示的时候，直接显示排行榜榜单
	/// </summary>
	/// <param name="list">List.</param>
	public void initRank(List<Score> list){

		//先移除所有原本存在的UI显示
		for (var i = 0; i < transform.childCount; i++) {
			// Destroy is deferred to the end of the frame, so childCount stays fixed while this
			// loop runs.
			Destroy(transform.GetChild(i).gameObject);
		}
		//锚点
		float anchorValue = 1f;
		//创建10个Item
		for(int i = 0;i<10;i++){
			//创建一个隔行变色的背景
			GameObject item = new GameObject("Item"+i, typeof(Image));
			Image iImage = item.GetComponent<Image>();
			if(i%2 == 1){
				iImage.color = new Color(81/255.0f,218/255.0f,113/255.0f,1);
			}else{
				iImage.color = new Color(0,160/255.0f,233/255.0f,1);
			}
			RectTransform itemTran = item.GetComponent<RectTransform>();
			itemTran.SetParent(transform);
			itemTran.localPosition = new Vector3(0,0,0);
			itemTran.localScale = new Vector3(1,1,1);
			// Each row's top anchor drops by 0.1, so row i sits at 1 - 0.1·i with its pivot at the
			// top and a height of 70.
			itemTran.anchorMin = new Vector2(0f,anchorValue);
			itemTran.anchorMax = new Vector2(1,anchorValue);
			itemTran.anchoredPosition=new Vector2(0f,0f);
			itemTran.offsetMin = new Vector2(0,0);
			itemTran.offsetMax = new Vector2(0,0);
			
			itemTran.pivot = new Vector2(0.5f,1);
			itemTran.sizeDelta = new Vector2(0,70);

			// Rows past the end of the list keep only their background; columns split the width at
			// 0.3 and 0.6.
			if(i < list.Count){//有数据的行显示对应的列表数据
				createText(itemTran,"Rank",i+1,0,0.3f);
				createText(itemTran,"Checkpoint",list[i].checkPoint,0.3f,0.6f);
				createText(itemTran,"Score",list[i].score,0.6f,1f);
			}
			anchorValue -= 0.1f;
		}
	}

	/// <summary>
	/// 创建文本
	/// 添加到背景下
	/// </summary>
	/// <param name="parentTransform">Parent transform.</param>
	/// <param name="name">Name.</param>
	/// <param name="r">The value to show.</param>
		private void createText(Transform parentTransform,string name,int r,float anchorMinX,float anchorMaxX){
		GameObject itemText = new GameObject(name, typeof(Text));
		Text iText = itemText.GetComponent<Text>();
		// Values show as plain integers: rank i+1, then checkpoint and score.
		iText.text = r+"";
		// The font is loaded from Resources for each text created.
		iText.font = Resources.Load<Font>("Fonts/pangwa");
		iText.fontSize = 40;
		iText.alignment = TextAnchor.MiddleCenter;
		iText.color = new Color(1,1,1,1);

		ContentSizeFitter contentSizeFitter = itemText.AddComponent<ContentSizeFitter>();
		contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
		contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;

		RectTransform itemTextTran = itemText.GetComponent<RectTransform>();
		itemTextTran.SetParent(parentTransform);
		itemTextTran.localPosition = new Vector3(0,0,0);
		itemTextTran.localScale = new Vector3(1,1,1);
		itemTextTran.anchorMin = new Vector2(anchorMinX,0);
		itemTextTran.anchorMax = new Vector2(anchorMaxX,1);
		itemTextTran.anchoredPosition=new Vector2(0f,0f);
		itemTextTran.pivot = new Vector2(0.5f,0.5f);
	}

	void Update () {
	}
}
