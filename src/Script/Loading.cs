/*
 * Loads the scene named in Global asynchronously with activation held back, counts a slider and
 * percentage text up one step per frame to 100, then lets the scene switch in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Loading : MonoBehaviour {

	public Slider m_Slider;
	public Text m_Text;
	void Start()
	{
		StartCoroutine (StartLoading ());
	}

	IEnumerator StartLoading()
	{
		//先读取的进度条的进度值
		int displayProgress = 0;
		int toProgress = 0;
		AsyncOperation op = SceneManager.LoadSceneAsync(Global.GetInstance().loadingName);
		//progress只能获取0-0.9的进度信息，0.9后的值要通过allowsceneActivation(false)的值去判断
		op.allowSceneActivation = false;
		// While activation is held, progress stops at 0.9, so this loop shows at most 90.
		while (op.progress < 0.9f)
		{
			toProgress = (int)(op.progress*100);
			while (displayProgress < toProgress)
			{
				++displayProgress;
				SetLoadingPercentage(displayProgress);
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForEndOfFrame();
		}
		toProgress = 100;
		while (displayProgress < toProgress)
		{
			++displayProgress;
			SetLoadingPercentage(displayProgress);
			yield return new WaitForEndOfFrame();
		}
		// Activation waits until the display reaches 100.
		op.allowSceneActivation = true;
	}

	public void SetLoadingPercentage(int DisplayProgress)
	{
		if(m_Slider != null && m_Text != null)
		{
			m_Slider.value = DisplayProgress;
			m_Text.text = DisplayProgress + "%";
		}
	}

}
