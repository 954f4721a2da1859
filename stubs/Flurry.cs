// The Flurry analytics plug-in (FlurryIOS): events accepted and dropped
public class FlurryIOS
{
	public static void logEvent(string eventName)
	{
	}

	public static void logEventWithParams(string eventName, string key, string value)
	{
	}

	public static void stop()
	{
	}
}
