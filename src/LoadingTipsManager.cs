/*
 * Persistent loader that shows scene-load progress on a bar and holds scene activation until told
 * to go. StartLoadingNextScene begins an asynchronous load with activation held back; the
 * coroutine copies progress to the bar and then sets isLoadingOver. DoesGoNextScene makes the
 * object visible, waits for that flag, and then allows activation, so it may be called before or
 * after loading finishes. A zero scale hides the object and a scale of one shows it.
 */
using UnityEngine;
using System.Collections;

public class LoadingTipsManager : MonoBehaviour 
{
	public UIProgressBar	progressBar;		//进度条组件
	public SpriteText 		progressText;		//进度条文字
	private bool 			isLoadingOver;		//判断加载是否结束
	private AsyncOperation 	asyncOperation;		//异步加载对象

	public static LoadingTipsManager singleton = null;
	
	#region unity interfaces

	void Awake()
	{
		DontDestroyOnLoad (gameObject);		//防止场景切换时被销毁

		//创建单例
		singleton = this;
		
		isLoadingOver = false;

		SetInitLoading();
	}

	#endregion

	/// <summary>
	/// 加载下一个场景.
	/// </summary>
	/// <param name="_sceneName">_sceneName.</param>
	public void StartLoadingNextScene(string _sceneName)
	{
		SetInitLoading();

		if(progressBar != null)
		{
			progressBar.Value = 0f;
			progressText.Text = string.Empty;
		}

		StartCoroutine ("LoadingScenes", _sceneName);
	}

	/// <summary>
	/// 异步加载场景.
	/// </summary>
	/// <returns>The scenes.</returns>
	/// <param name="values">场景名.</param>
	IEnumerator LoadingScenes(object values)
	{
		asyncOperation = Application.LoadLevelAsync(values.ToString());
		asyncOperation.allowSceneActivation = false;
		
		while(!asyncOperation.isDone) 
		{
			progressBar.Value = asyncOperation.progress;
			// While allowSceneActivation is false, Unity holds progress at 0.9 and isDone stays
			// false, so the loop must stop here instead of waiting for isDone.
			if(asyncOperation.progress >= 0.9f)
			{
				break;
			}
			yield return null;
		}
		
		// random.Next(1, 8) returns 1 to 7, so the bar gains 0.01 to 0.07. For example, 0.9
		// becomes 0.95 with a draw of 5.
		if(progressBar.Value < 0.99f)
		{
			System.Random random = new System.Random();
			float number = random.Next(1,8)/100f;
			progressBar.Value += number;
		}
		
		isLoadingOver = true;
	}

	/// <summary>
	/// 进入场景.
	/// </summary>
	public void DoesGoNextScene()
	{
		BeginToNextScene();
		StartCoroutine (GoNextScene ());
	}
	
	IEnumerator GoNextScene()
	{
		while(!isLoadingOver) 
		{
			yield return null;
		}
		
		asyncOperation.allowSceneActivation = true;
	}

	/// <summary>
	/// 1.变成黑色背景(每个场景加载的前提)
	/// </summary>
	public void BeginToNextScene()
	{
		transform.localScale = Vector3.one;
	}

	public void SetInitLoading()
	{
		if(this != null)
		{
			transform.localScale = Vector3.zero;
		}
	}

	public void HideProgressBar()
	{
		progressText.gameObject.SetActive(false);
	}

	public void DisplayOneTip()
	{
	}

	public void DisplayTips()
	{
	}
}
