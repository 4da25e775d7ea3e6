/*
 * Hands the end of an object's animation to a callback. GameOverManager plays the failure
 * picture's clip and then sends it SetOnEndCallBack; the clip's AnimationEnd event, on its last
 * frame, calls the callback once.
 */
using UnityEngine;

public class AnimationEndCallBack : MonoBehaviour
{
	private OnEndCallBack onEndCallBack;

	public void SetOnEndCallBack(OnEndCallBack _callBack)
	{
		onEndCallBack = _callBack;
	}

	//动画事件：动画播放完毕
	void AnimationEnd()
	{
		OnEndCallBack callBack = onEndCallBack;
		onEndCallBack = null;
		if (callBack != null)
		{
			callBack();
		}
	}
}
