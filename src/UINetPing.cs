/*
 * Reads the first IP entry from the game's config data when enabled, starts a Unity Ping to it and
 * runs a coroutine that checks the ping on a timer. Each finished ping's round-trip time is stored
 * in mCurPing and mapped to one of five signal sprites, and a new ping to the same address is
 * started. If the config has no IP entries, nothing is pinged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class UINetPing : MonoBehaviour
{

	/// <summary>
	/// Needs at least five sprites, because IndexOfSpriteArray returns 0 for the worst or failed
	/// ping up to 4 for the best.
	/// </summary>
	[SerializeField]
	private Sprite[] mSpriteArray;

	[SerializeField]
	private Image mNetImage;

	private Ping mPing;

	/// <summary>
	/// The coroutine loops while this stays true, and Unity also stops the coroutine when this
	/// object is disabled.
	/// </summary>
	private bool mIsPing = true;

	/// <summary>
	/// Seconds between checks. A ping that has not finished is checked again after the next
	/// interval; it is not restarted.
	/// </summary>
	private int mCurFlashingRate = 1;

	public string mCurIp = string.Empty;

	public int mCurPing;

	private int mLevel1 = 110;

	private int mLevel2 = 220;

	private int mLevel3 = 330;

	private int mLevel4 = 460;

	// Use this for initialization
	void OnEnable()
	{
		JosnConfigData config = GameManager.GetInstance().GetConfigData() as JosnConfigData;
		if (config != null)
		{
			List<IPData> ipDataList = config.ip_data;

			if (ipDataList != null && ipDataList.Count > 0)
			{
				IPData iPData = ipDataList[0];

				mCurIp = iPData.ip;
				mPing = new Ping (iPData.ip);
				StartCoroutine (PingIp ());
			}
		}
	}
	void OnDisable()
	{
	}
	// Update is called once per frame
	void Update()
	{
	}

	public void SetPingLevel(int pingLevel)
	{
		int netIndex = IndexOfSpriteArray(pingLevel);

		mNetImage.sprite = mSpriteArray[netIndex];
	}
	IEnumerator PingIp ()
	{
		while (mIsPing)
		{
			yield return new WaitForSeconds(mCurFlashingRate);
			// Only a finished ping is read and replaced, so a slow reply can span several
			// intervals.
			if (mPing.isDone)
			{
				mCurPing = mPing.time;
				SetPingLevel (mPing.time);
				mPing = new Ping (mCurIp);
			}
		}
	}
	private int IndexOfSpriteArray(int ping)
	{
		// Levels are inclusive upper bounds in milliseconds, e.g. 150 gives index 3, 400 gives
		// index 1 and above mLevel4 gives index 0, as does a failed ping's -1.
		if (ping >= 0 && ping <= mLevel1) 
		{
			return 4;
		} 
		else if (ping <= mLevel2 && ping > mLevel1) 
		{
			return 3;
		} 
		else if (ping <= mLevel3 && ping > mLevel2) 
		{
			return 2;
		} 
		else if (ping <= mLevel4 && ping > mLevel3) 
		{
			return 1;
		} 
		else 
		{
			return 0;
		}
	}

	void OnDestroy()
	{
		mSpriteArray = null;
		mNetImage = null;
	}
}
