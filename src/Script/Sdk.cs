/*
 * Shows the banner ad when this object starts and closes it when it is destroyed.
 */
using UnityEngine;

/// <summary>
/// 广告相关内容
/// </summary>
public class Sdk : MonoBehaviour {

	#region 主体内容

	public Sdk(){

	}

	void Start () {
		GameToSDK.getInstance().showBanner();
	}
	
	void Update () {
	}
	
	void OnDestroy()
	{
		//场景销毁时，关闭横幅广告
		GameToSDK.getInstance().closeBanner();
	}

	#endregion
}
