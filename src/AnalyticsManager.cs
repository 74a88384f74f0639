/*
 * Sends analytics events and user properties to the running Android activity through Java calls.
 * Play time is counted only after StartGame sets mStartGame, and it carries across sessions in
 * PlayerPrefs. Update saves the total about every five seconds, and so does losing focus. Each
 * save also runs CheckShowAD, which allows ads once the date has moved past the stored first-play
 * date.
 */
using UnityEngine;
using System;

public class AnalyticsManager : MonoBehaviourSingleton <AnalyticsManager> {

	private float mTotalTime;
	private bool mStartGame = false;
	private float mTime;
	private bool mSaveTime = false;

	//------------- Life Cycle

	void Start () {
		// Restores the total play time from earlier sessions.
		if (PlayerPrefs.HasKey ("TotalTime"))
			mTotalTime = PlayerPrefs.GetFloat ("TotalTime");
		else
			mTotalTime = 0;
		
	}


	//-------------- Public Methods

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value )
	{
		ActivityCall ("LogEvent", new object[]{eventCategory, eventAction, eventLabel, value});
	}
 
	//--------------- Private methodss

	void ActivityCall(string methodname, params object[] args)
	{
		// Fetches the current activity and calls the named Java method on it with args; the using
		// blocks dispose both Java references.
		using (AndroidJavaClass unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = unityActivity.GetStatic<AndroidJavaObject>("currentActivity"))
			activity.Call(methodname, args);
	}

	void SetClientID(params object[] args)
	{
		ActivityCall ("SetClientID", args);
	}

	void SaveTotalTimeToServer()
	{
		// Nothing is saved before StartGame, so the stored total is never overwritten by an idle
		// session.
		if (!mStartGame)
			return;

		// Truncates toward zero, e.g. 12.9 seconds is sent as 12.
		int second = (int)mTotalTime;

		ActivityCall ("SetUserProperty", new object[]{"TotalTimeInSeconds", second.ToString()});

		PlayerPrefs.SetFloat ("TotalTime", mTotalTime);
		PlayerPrefs.Save ();

		Debug.Log ("Save" + second);
		CheckShowAD ();
	}

	void OnApplicationFocus(bool hasFocus){
		if (!hasFocus) {
			LogEvent ("Button", "function", "E_BackGround_ok", 0);
			SaveTotalTimeToServer ();
		}
	}

	public void StartGame ()
	{
		mStartGame = true;
	}

	static void CheckShowAD ()
	{
		DateTime currentTime = DateTime.Now;
		string firstTime = PlayerPrefs.GetString ("FirstTime", string.Empty);

		if (firstTime == string.Empty) {

			// Written without zero padding, split back on '_' below; first run keeps ads off.
			PlayerPrefs.SetString ("FirstTime", currentTime.Year + "_" + currentTime.Month + "_" + currentTime.Day); //Ngay gio dau tien choi game

			StaticData.isCanShowAD = false;

			Debug.Log ("StaticData.isCanShowAD = false");

		} else {

			string[] HomTruoc = firstTime.Split ('_');


			// Each date field is compared on its own; ads turn on if any field exceeds the stored
			// one.
			if (currentTime.Year > int.Parse (HomTruoc [0]) || currentTime.Month > int.Parse (HomTruoc [1]) || currentTime.Day > int.Parse (HomTruoc [2])) { //Focus game sau khi da choi 1 ngày

				StaticData.isCanShowAD = true;

				Debug.Log ("StaticData.isCanShowAD = true;");
				
			}

		}
	}

	// Update is called once per frame
	void Update () {

		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				LogEvent ("Button", "function", "B_Quite", 0);
			}
		}

		if (Input.GetKeyDown (KeyCode.Home)) {
			LogEvent ("Button", "function", "B_Home", 0);
		}
			
		if (!mStartGame)
			return;

		//Check Total Time
		mTotalTime += Time.deltaTime;

		// Saves immediately, then mSaveTime blocks further saves until mTime reaches five seconds
		// of frame time.
		if (!mSaveTime) {
			SaveTotalTimeToServer ();
			mSaveTime = true;
		}


		if (mSaveTime) {
			mTime += Time.deltaTime;
			if (mTime >= 5f) {
				mSaveTime = false;
				mTime = 0f;
			}
		}
	}
}
