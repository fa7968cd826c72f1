// Stand-in for the Facebook SDK's FB and FBResult (namespace Facebook, as ShareButton.cs imports it):
// a sign-in service that always succeeds. Init marks it initialised, Login marks the user logged in,
// and Feed prints the story it would post. Each calls its callback at once.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	// What a login hands to its callback; nothing in it is read.
	public class FBResult
	{
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		public static void Init (System.Action onInitComplete)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void Login (string scope, System.Action<FBResult> callback)
		{
			IsLoggedIn = true;
			Host.Print("Facebook: logged in" + (string.IsNullOrEmpty(scope) ? "" : " (scope " + scope + ")"));
			if (callback != null) callback(new FBResult());
		}

		public static void Feed (string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
			string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties)
		{
			Host.Print("Facebook: feed story \"" + linkName + "\" - \"" + linkDescription + "\" link " + link + " picture " + picture);
		}
	}
}
