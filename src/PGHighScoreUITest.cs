/*
 * Draws an IMGUI panel that drives a PGHighScoreBinding found in the scene. Its four stacked
 * buttons send a gift message, fetch the current user's messages, mark the first fetched message
 * read and delete it; each starts a binding coroutine with success and failure callbacks.
 * m_MsgList is the shared state: GetMessageSuccess replaces it, Read and Delete act on its first
 * entry, and a successful delete removes that entry so the next delete targets the following
 * message. A successful Get Message must come before Read or Delete do anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class PGHighScoreUITest : MonoBehaviour 
{
	/// <summary>
	/// Start takes the first PGHighScoreBinding in the scene, and every button calls through it.
	/// </summary>
	private PGHighScoreBinding hs = null;
	
	private List<Message> m_MsgList = null;
	
	/// <summary>
	/// These Inspector-editable values are copied into the posted dictionary under senderid,
	/// receiverid, msgtype, msgtitle, msgcontent and others.
	/// </summary>
	public string msgSenderID = "1";
	public string msgReceiverID = string.Empty;
	public string msgType = "gift";
	public string msgTitle = "GIFT";
	public string msgContent = "Message Content";
	public string msgOthers = string.Empty;
	
	/// <summary>
	/// Buttons start at y + deltaHeight (140) and stack height (20) apart, so Send, Get, Read and
	/// Delete sit at 140, 160, 180 and 200 with no gap.
	/// </summary>
	private int x = 20;
	private int y = 100;
	private int width = 200;
	private int height = 20;
	private int deltaHeight = 40;
	
	/// <summary>
	/// Both countdowns throttle clicks. Starting at 3, clicks one to three only log and count down
	/// to 0; the fourth click sends, resets to 4 and is decremented back to 3, so every fourth
	/// click acts.
	/// </summary>
	private int sendGiftCountDown = 3;
	private int deleteGiftCountDown = 3;
	
	private void Start()
	{		
		hs = FindObjectOfType(typeof(PGHighScoreBinding)) as PGHighScoreBinding;
		// DontDestroyOnLoad keeps this object alive across scene loads.
		DontDestroyOnLoad(this);
	}
	
	private void OnGUI()
	{
		if(GUI.Button(new Rect(x, y + deltaHeight, width, height), "Send Gift"))
		{
			if(msgSenderID == null || msgReceiverID == null)
			{
				Debug.LogError("Sender or Receiver ID is null");
			}
			else
			{
				Debug.LogError("Send Gift Count Down:" + sendGiftCountDown + ", receiver:" + msgReceiverID);
				
				if(sendGiftCountDown <= 0)
				{
					sendGiftCountDown = 4;
					
					Dictionary<string, string> strDic = new Dictionary<string, string>();
					strDic.Add("senderid", msgSenderID);
					strDic.Add("receiverid", msgReceiverID);
					strDic.Add("msgtype", msgType);
					strDic.Add("msgtitle", msgTitle);
					strDic.Add("msgcontent", msgContent);
					
					
					strDic.Add("others", msgOthers);
					
					StartCoroutine(hs.postMessage(strDic,
						new EventResult(PostMessageSuccess),
						new EventResult(PostMessageFailed)));
				}
				
				sendGiftCountDown--;
			}
		}
		
		if(GUI.Button(new Rect(x, y + height + deltaHeight, width, height), "Get Message"))
		{
			StartCoroutine(hs.getMessage(GameRunningData.m_pIns.userInfo.userId,
				new EventResult(GetMessageSuccess),
				new EventResult(GetMessageFailed)));
		}
		
		if(GUI.Button(new Rect(x, y + height * 2 + deltaHeight, width, height), "Read Message"))
		{
	 		if(m_MsgList != null
				&& m_MsgList.Count > 0)
			{
				// The first message's msgID is turned into text for the request.
				StartCoroutine(hs.readMessage((m_MsgList[0].msgID).ToString() + string.Empty,
					new EventResult(ReadMessageSuccess),
					new EventResult(ReadMessageFailed)));
			}			
		}
		
		if(GUI.Button(new Rect(x, y + height * 3 + deltaHeight, width, height), "Delete Message"))
		{
			if(m_MsgList != null && m_MsgList.Count > 0)
			{
				Debug.LogError("Delete Gift Count Down:" + deleteGiftCountDown + ", receiver:" + GameRunningData.m_pIns.userInfo.userId);
				
				if(deleteGiftCountDown <= 0)
				{
					deleteGiftCountDown = 4;
					
					StartCoroutine(hs.deleteMessage((m_MsgList[0].msgID).ToString() + string.Empty,
						new EventResult(DeleteMessageSuccess),
						new EventResult(DeleteMessageFailed)));
				}
				
				deleteGiftCountDown--;
			}
		}
	}
	
#region Callback of post message
	// message posted, do nothing
	private void PostMessageSuccess(string[] strs)
	{
		Debug.Log("PostMessageSuccess");
	}
	
	// post message failed
	private void PostMessageFailed(string[] strs)
	{
		Debug.Log("PostMessageFailed:" + strs[0] + ", " + strs[1]);
	}
	
	// messages received, replace my list
	private void GetMessageSuccess(string[] strs)
	{
		Debug.Log("GetMessageSuccess:" + strs[0] + ", " + strs[1]);
		
		if(m_MsgList != null)
		{
			m_MsgList.Clear();
		}
		
		// strs[1] carries the response payload, which HighscoreTools.getMessageTransform parses
		// into the new list.
		m_MsgList = HighscoreTools.getMessageTransform(strs[1]);
		
		Debug.Log("message count:" + m_MsgList.Count);
	}
	
	// get message failed
	private void GetMessageFailed(string[] strs)
	{
		Debug.Log("GetMessageFailed:" + strs[0] + ", " + strs[1]);
	}
	
	// message read, do nothing
	private void ReadMessageSuccess(string[] strs)
	{
		Debug.Log("ReadMessageSuccess");
	}
	
	// message read failed
	private void ReadMessageFailed(string[] strs)
	{
		Debug.Log("ReadMessageFailed:" + strs[0] + ", " + strs[1]);
	}
	
	// message deleted, move to next message
	private void DeleteMessageSuccess(string[] strs)
	{
		Debug.Log("DeleteMessageSuccess");
		
		if(m_MsgList != null  && m_MsgList.Count > 0)
		{
			m_MsgList.RemoveAt(0);	
		}
	}
	
	// message delete failed
	private void DeleteMessageFailed(string[] strs)
	{
		Debug.Log("DeleteMessageFailed:" + strs[0] + ", " + strs[1]);
	}
#endregion
}
