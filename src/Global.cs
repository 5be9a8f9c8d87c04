using UnityEngine;

/// <summary>
/// The Global component of the scenes: the shared settings of StuntPilot.Global, the GUI scale and
/// the adverts.
/// </summary>
public class Global : StuntPilot.Global
{
	// GUI scale from the 640x400 base surface to the screen's height, worked out once.
	public static float aspect = (float)Screen.height / baseHeight;
	public new static Global myInstance = null;

	// Runs once an interstitial closes.
	public System.Action OnAdExit;
	public Texture2D inHouseAd;

	void Awake()
	{
		myInstance = this;
	}

	public static void LoadInterstitial(int count)
	{
		FOG.API.LoadInterstitial(count);
	}

	public static void ShowInterstitial()
	{
		FOG.API.ShowInterstitial(delegate {
			if (myInstance.OnAdExit != null) myInstance.OnAdExit();
		});
	}

	// Draws the in-house advert as a button to the portal; returns true once it is drawn.
	public static bool drawInHouseAd(Rect r, bool shown)
	{
		if (GUI.Button(r, myInstance.inHouseAd)) {
			FOG.API.GoToFog();
		}
		if (!shown) {
			Debug.Log("Global: in-house advert shown");
		}
		return true;
	}
}
