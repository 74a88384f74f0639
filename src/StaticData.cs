/// <summary>
/// Holds a static ad flag that AnalyticsManager's updates switch on or off.
/// </summary>
public static class StaticData {

	public static bool isCanShowAD;
}
