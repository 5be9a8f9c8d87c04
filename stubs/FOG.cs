// Stand-in for the portal's online service client (sign-in, user profiles, adverts), which cannot
// be reached from here. Replies come on a later frame, as the network's would.
using UnityEngine;

namespace FOG
{
	public static class API
	{
		public const string portalURL = "http://www.portal.example";
		public static APIMode apiMode;
		public static double customID;
		public static bool customDebug;
		public static FOGUser user;
		static string gameName;
		static bool interstitialReady;

		// Fails for an empty game id; on success the user is signed in, with customID in debug.
		public static void Initialise(string applicationID, string applicationKey, string uniqueGameId, BoolCallback callback)
		{
			EngineLoop.Later(delegate {
				bool success = !string.IsNullOrEmpty(uniqueGameId);
				if (success) user = new FOGUser { userId = customDebug ? customID : 0 };
				callback(success);
			});
		}

		public static void setGameName(string name) { gameName = name; }

		public static void GetUser(double userId, UserCallback callback)
		{
			EngineLoop.Later(delegate { callback(new FOGUser { userId = userId }); });
		}

		public static void GoToURL(string url) { Application.OpenURL(url); }
		public static void GoToExternalURL(string url) { Application.OpenURL(url); }
		public static void GoToFog() { Application.OpenURL(portalURL); }

		public static void LoadInterstitial(int count) { interstitialReady = true; }

		// A ready interstitial closes on the next frame; with none ready, closed reports at once.
		public static void ShowInterstitial(System.Action closed)
		{
			if (!interstitialReady) { closed(); return; }
			interstitialReady = false;
			Debug.Log("FOG: interstitial shown for " + gameName);
			EngineLoop.Later(closed);
		}
	}
}
