using UnityEngine;

/// <summary>
/// Holds all textures for guis.
/// </summary>
public class GuiTextures : MonoBehaviour {
    // Current buttons
    // -- Common
    public Texture2D ringTexture;
    public Texture2D planeTexture;
    public Texture2D statTexture;
    public Texture2D failTexture;

    // -- In-Game
    public Texture2D arrowLeft;                 // Left-Button
    /// <summary>
    /// Eight arrows cover the four straight and four diagonal steering directions.
    /// </summary>
    public Texture2D arrowRight;                // Right-Button
    public Texture2D arrowUp;                   // Up-Button
    public Texture2D arrowDown;                 // Down-Button
    public Texture2D arrowLeftUp;               // Left-Up-Button
    public Texture2D arrowLeftDown;             // Left-Down-Button
    public Texture2D arrowRightUp;              // Right-Up-Button
    public Texture2D arrowRightDown;            // Right-Down-Button
    /// <summary>
    /// Boost uses two images, one per state, so callers pick by the current boost flag.
    /// </summary>
    public Texture2D buttonBoostOn;             // Boost On-Button
    public Texture2D buttonBoostOff;            // Boost Off-Button
	
    // -- Winning Screen
    public Texture2D winBackground;             // Background-Window

    // -- Losing Screen
    public Texture2D loseBackground;            // Background-Window

    // -- Buttons
    public Texture2D buttonPlay;                // Play-Button
    public Texture2D buttonRetry;               // Retry-Button
    public Texture2D buttonMainMenu;            // MainMenu-Button
    /// <summary>
    /// The two invert-Y images pair the same way, one for each setting.
    /// </summary>
    public Texture2D buttonInvertYUp;           // Invert-Y-Up-Button
    public Texture2D buttonInvertYDown;         // Invert-Y-Down-Button
	
	// -- Instructions menu
	public Texture2D Walkthrough;				// Walkthrough Menu-Image
	
	// -- MoreGamers library usage
	public Texture2D buttonMoreGames;			// MoreGames-Button
	/// <summary>
	/// These buttons are drawn by scripts that call the MoreGamers library.
	/// </summary>
	public Texture2D buttonMoreApps;			// MoreApps-Button
	
    #region MonoBehaviour implementation
	/// <summary>
	/// Textures are assigned in the Inspector; nothing is loaded here, so unassigned fields stay
	/// null.
	/// </summary>
	void Start () {
	   
	}
	void Update () {
	}
	#endregion
}
