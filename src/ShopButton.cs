using System;
using UnityEngine;

/// <summary>
/// A store icon of the branding bar: its picture, the address it opens and whether it is shown.
/// </summary>
[Serializable]
public class ShopButton {
	public Texture buttonTex;
	public string buttonURL;
	public bool showButton;

	public ShopButton(Texture tex, string url, bool show) {
		buttonTex = tex;
		buttonURL = url;
		showButton = show;
	}
}
