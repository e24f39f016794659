// Stand-in for the Facebook SDK, a sign-in service that isn't rebuilt here: logging in always
// succeeds at once, and a post is written to the console instead of being shared.
using System;
using System.Collections.Generic;
using Facebook;

namespace Facebook {
	public delegate void FacebookDelegate(FBResult result);
}

namespace Facebook.MiniJSON {
	public static class Json {}
}

public class FBResult {}

public static class FB {
	public static bool IsLoggedIn { get; private set; }

	public static void Login(string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		Console.WriteLine("Facebook: logged in (" + scope + ")");
		if (callback != null) callback(new FBResult());
	}

	public static void Logout()
	{
		IsLoggedIn = false;
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
		string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
		string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null,
		FacebookDelegate callback = null)
	{
		Console.WriteLine("Facebook: shares " + link + " \"" + linkName + "\" \"" + linkCaption + "\" \"" + linkDescription + "\" " + picture);
		if (callback != null) callback(new FBResult());
	}
}
