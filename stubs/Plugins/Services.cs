// Stand-ins for the analytics, ad and share plug-ins: NerdFlurry (Flurry analytics),
// NendUnityPlugin.AD.NendAdInterstitial (Nend interstitial ads) and UM_ShareUtility (Twitter share).
// Each call prints one line of what the service would do.
using System.Collections.Generic;
using UnityEngine;

// Stand-in for NerdFlurry, the Flurry analytics wrapper: prints sessions and events.
public class NerdFlurry
{
	public void StartSession (string apiKey)
	{
		Host.Print("Flurry: session start, key " + apiKey);
	}

	public void EndSession ()
	{
		Host.Print("Flurry: session end");
	}

	public void LogEvent (string eventName, bool timed)
	{
		Host.Print("Flurry: event \"" + eventName + "\" timed " + timed);
	}

	public void LogEvent (string eventName, Dictionary<string, string> parameters, bool timed)
	{
		List<string> pairs = new List<string>();
		if (parameters != null)
			foreach (KeyValuePair<string, string> kv in parameters) pairs.Add(kv.Key + "=" + kv.Value);
		Host.Print("Flurry: event \"" + eventName + "\" {" + string.Join(", ", pairs) + "} timed " + timed);
	}
}

namespace NendUnityPlugin.AD
{
	// Stand-in for Nend's interstitial ad: Show prints that an ad was shown.
	public class NendAdInterstitial
	{
		public static NendAdInterstitial Instance { get; } = new NendAdInterstitial();

		public void Show ()
		{
			Host.Print("Nend: interstitial ad shown");
		}
	}
}

// Stand-in for UM_ShareUtility (Ultimate Mobile's sharing): prints the tweet and its image's name.
// Line breaks in the text print as \n so the share stays one line.
public static class UM_ShareUtility
{
	public static void TwitterShare (string status, Texture2D texture)
	{
		string image = (texture != null) ? texture.name : "none";
		Host.Print("Twitter share: " + (status ?? "").Replace("\r", "").Replace("\n", "\\n") + " [image " + image + "]");
	}
}
