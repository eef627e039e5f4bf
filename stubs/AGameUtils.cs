// Stand-in for the analytics plug-in (AGameUtils): it sends nothing, and writes each session opened or
// closed.
using System;

public static class AGameUtils
{
	public static void initAnalytics ()
	{
		Console.WriteLine ("Analytics: session opened");
	}

	public static void closeAnalytics ()
	{
		Console.WriteLine ("Analytics: session closed");
	}
}
