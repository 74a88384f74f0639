using UnityEngine;

// The engine's part: Start, frames of Update and a loss of focus.
static class Program {

	static void Main () {
		AnalyticsManager analytics = AnalyticsManager.Instance;
		analytics.SendMessage ("Start");
		analytics.LogEvent ("Level", "start", "Level_1", 1);
		Time.deltaTime = 0.5f;
		for (int frame = -3; frame < 24; frame++) {
			if (frame == 0)
				analytics.StartGame ();
			Input.keyPressed = frame == 4 ? KeyCode.Escape : frame == 8 ? KeyCode.Home : KeyCode.None;
			analytics.SendMessage ("Update");
		}
		analytics.SendMessage ("OnApplicationFocus", false);
	}
}
