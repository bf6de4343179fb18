// Stand-in for the social sharing plug-in SocialConector: prints the post and its address instead of opening the app.
using System;

public static class SocialConector {
	public enum ServiceType { LINE, TWITTER }

	public static void PostMessage(ServiceType type, string message, string url) {
		Console.WriteLine(type + ": " + message + " " + url);
	}
}
