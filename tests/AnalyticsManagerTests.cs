/*
 * Drives an AnalyticsManager through the stub engine. xUnit builds a new instance for each test,
 * and its constructor clears the shared calls log. Frame sets Time.deltaTime and Input.keyPressed
 * before it sends Update, and the tests then compare the recorded activity calls and stored prefs.
 * PlayerPrefs and StaticData are static and outlive a test, so tests that read them set them
 * first.
 */
using System;
using UnityEngine;
using Xunit;
using static UnityEngine.AndroidJavaObject;

public class AnalyticsManagerTests {

	AnalyticsManager mAnalytics = new GameObject ("Analytics").AddComponent<AnalyticsManager> ();

	public AnalyticsManagerTests () { calls.Clear (); }

	void Frame (float deltaTime, KeyCode key = KeyCode.None) {
		Time.deltaTime = deltaTime;
		Input.keyPressed = key;
		mAnalytics.SendMessage ("Update");
	}

	static string Saved (int second) { return "SetUserProperty(TotalTimeInSeconds, " + second + ")"; }

	[Fact]
	public void LogEventReachesTheActivity () {
		mAnalytics.LogEvent ("Level", "start", "L1", 3);
		Assert.Equal ("LogEvent(Level, start, L1, 3)", Assert.Single (calls));
	}

	[Fact]
	public void SavesAtOnceThenEveryFiveSeconds () {
		Frame (1f);
		mAnalytics.StartGame ();
		Frame (1.5f);
		Frame (4f);
		Frame (1f);
		// Expects a save on the first counted frame, at 1.5 seconds shown as 1, none at 5.5, then
		// one at 6.5 shown as 6; the frame before StartGame adds nothing.
		Assert.Equal (new[] { Saved (1), Saved (6) }, calls);
		Assert.Equal (6.5f, PlayerPrefs.GetFloat ("TotalTime"));
	}

	[Fact]
	public void StartReadsTotalTime () {
		PlayerPrefs.SetFloat ("TotalTime", 20f);
		mAnalytics.SendMessage ("Start");
		mAnalytics.StartGame ();
		Frame (2f);
		Assert.Equal (Saved (22), Assert.Single (calls));
	}

	[Fact]
	public void AdsShowFromTheNextDay () {
		PlayerPrefs.SetString ("FirstTime", "");
		StaticData.isCanShowAD = true;
		mAnalytics.StartGame ();
		Frame (0f);
		Assert.Equal (DateTime.Now.ToString ("yyyy_M_d"), PlayerPrefs.GetString ("FirstTime", ""));
		Assert.False (StaticData.isCanShowAD);
		Frame (5f);
		Frame (0f);
		Assert.False (StaticData.isCanShowAD);
		// Dating FirstTime a day back lets the next check allow ads again.
		PlayerPrefs.SetString ("FirstTime", DateTime.Now.AddDays (-1).ToString ("yyyy_M_d"));
		Frame (5f);
		Frame (0f);
		Assert.True (StaticData.isCanShowAD);
	}

	[Fact]
	public void LosingFocusLogsAndSaves () {
		mAnalytics.StartGame ();
		mAnalytics.SendMessage ("OnApplicationFocus", false);
		Assert.Equal (new[] { "LogEvent(Button, function, E_BackGround_ok, 0)", Saved (0) }, calls);
	}

	[Fact]
	public void EscapeAndHomeAreLogged () {
		Frame (0f, KeyCode.Escape);
		Frame (0f, KeyCode.Home);
		Assert.Equal (new[] { "LogEvent(Button, function, B_Quite, 0)", "LogEvent(Button, function, B_Home, 0)" }, calls);
	}
}
