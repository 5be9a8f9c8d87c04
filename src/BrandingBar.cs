/*
 * Draws a 50-pixel branding bar along the bottom of the screen and links it to the FOG API. Awake
 * keeps one instance alive across scene loads and, for the first one only, grows the window by 50
 * pixels. Start initialises the API with loginUser as its callback, then loads the textures and
 * builds the store button list that OnGUI reads. Each OnGUI call draws the scrolling gradient, the
 * more-games button, the animated logo, an optional avatar and the enabled store icons, and sends
 * their clicks to FOG.API. The counter, row and _gradiantScroll fields carry the animation state
 * from one OnGUI call to the next.
 */
using UnityEngine;

public class BrandingBar : MonoBehaviour{
	
	[SerializeField]
	private bool showGradiantBar = true;

	[SerializeField]
	private APIMode apiMode;
	
	[SerializeField]
	private bool debug;
	
	[SerializeField]
	private double debugUserID;
	
	[SerializeField]
	private bool getUserOnLoad = true;
	
	private string applicationID = "YOUR_APPLICATION_ID";
	private string applicationKey = "YOUR_APPLICATION_KEY";
	
	[SerializeField]
	private string uniqueGameId = string.Empty;

	[SerializeField]
	private string gameName = "game-clone-x";

	[SerializeField]
	private string moreGamesURL = "http://www.portal.example";

	// Link to google play store listing of the game.
	[SerializeField]
	private string googleMoreGames = string.Empty;
	
	// Link to itunes store listing of the game.
	[SerializeField]
	private string iOSMoreGames = string.Empty;
	
	// Link to amazon listing of the game.
	[SerializeField]
	private string amazonMoreGames = "m";

	// Link to windows store listing of the game.
	[SerializeField]
	private string windowsMoreGames = string.Empty;

	[SerializeField]
	private bool showIOS = false;

	[SerializeField]
	private bool showAndroid = false;

	[SerializeField]
	private bool showAmazon = false;

	[SerializeField]
	private bool showWindows = false;

	private Texture _overlay;
	private Texture _miniLogo;
	private Texture _moreGamesButton;
	private int _gradiantScroll = 0;
	private bool resizeScreen = true;	// Should we resize the window? Proper Unity animation should go outside the skin.

	private int maxOverlay = 670;
	private int row = 13;
	private Texture2D gradiant;
	private Texture2D solid;
	private GUISkin customSkin;
	private Texture miniLogo;
	/// <summary>
	/// Worked out from the screen height each time it is read, so it follows the first bar's resize.
	/// </summary>
	private Rect miniLogoRect { get { return new Rect(5, Screen.height-45, 64, 45); } }
	private int column = 0;
	private int counter = 0;

	// Details for icon sizes, etc.
	[SerializeField]
	private int IconSize = 50;

	[SerializeField]
	private int IconSpacing = 5;

	private Texture _stripe;
	private Texture androidLogo;
	private Texture windowsLogo;
	private Texture iosLogo;
	private Texture amazonLogo;

	private Texture avatar;

	[SerializeField]
	private ShopButton[] buttonList;

	[SerializeField]
	private bool ShowAvatar;

	// Use this for initialization
	private void Start ()
	{
		Debug.Log("Branding Bar: Initialising API");
		
		FOG.API.apiMode = apiMode;
		// loginUser runs when initialisation finishes, and it only requests the user if
		// initialisation succeeded and getUserOnLoad is set.
		FOG.API.Initialise(applicationID, applicationKey, uniqueGameId, new BoolCallback(loginUser));
		FOG.API.setGameName(gameName);
		
		FOG.API.customID = debugUserID;
		FOG.API.customDebug = debug;

		loadAssets();
		loadButtons();
		
		}

		private void loginUser(bool success) {
		if (success) {
			if (getUserOnLoad) {
				Debug.Log("Branding Bar: API Initialised, loading user");
				
				FOG.API.GetUser(FOG.API.user.userId, new UserCallback(onGetUser));
			} else {
				Debug.Log("Branding Bar: API Initialised, skipping load user");
			}

		} else {
			Debug.Log("Branding Bar: API Initialisation failed");
		}
	}
	
	public void onGetUser(FOGUser user){
		FOG.API.user = user;
	}
	
	
	/// <summary>
	/// Because the flag is static, it outlives the destroyed scene objects, so only the first
	/// instance resizes the screen.
	/// </summary>
	private static bool isCreated = false;

	void Awake(){
		if(isCreated){
			DestroyObject(gameObject);
		}else{
			if(resizeScreen){
				// The extra 50 pixels match the bar height that every Rect in OnGUI measures up
				// from Screen.height.
				Screen.SetResolution(Screen.width,Screen.height+50,false);
			}
		}
		
		isCreated = true;
		
		DontDestroyOnLoad(gameObject);
	}

	void OnGUI(){
		GUI.depth = 0; // Keep this below any scene rendering objects.
		if(!showGradiantBar){ return; };
		
		GUI.skin = customSkin;
		GUI.depth = 0; // Keep this below any scene rendering objects.

		// Clearing these backgrounds leaves the buttons invisible, so only the textures drawn
		// beneath them show.
		GUI.skin.textArea.normal.background = null;
		GUI.skin.textArea.active.background = null;
		GUI.skin.button.normal.background = null;
		GUI.skin.button.active.background = null;
		GUI.skin.button.hover.background = null;
		
		// The solid strip stays fixed underneath, so it still fills the bar while the gradient
		// strip slides left.
		GUI.DrawTexture(new Rect(0,Screen.height-50,7388,50),solid);
		GUI.DrawTexture(new Rect(_gradiantScroll,Screen.height-50,7388,50),gradiant);
		GUI.DrawTextureWithTexCoords(new Rect(0,Screen.height-50,7388,50),_stripe,new Rect(0,0,100,1f));
		
		
		// Unity can call OnGUI several times per frame, so the scroll speed depends on events
		// rather than frames. After 7388 decrements the strip has moved its full width and wraps
		// back to 0.
		_gradiantScroll--;
		if(_gradiantScroll == -7388){ // width of 7388
			_gradiantScroll = 0;
		}
		
		if(Screen.width > maxOverlay){ maxOverlay = Screen.width; }

		Rect moreGamesRect = new Rect(Screen.width-155,Screen.height-50,155,50);
		GUI.DrawTexture(moreGamesRect,_moreGamesButton);
		if(GUI.Button(moreGamesRect,string.Empty)){
			FOG.API.GoToURL(moreGamesURL);
			Debug.Log("Branding Bar: Opening " + moreGamesURL);
		}
		
		// The row falls from 13 to 0 once every 9 calls, which takes 117 calls. At row 0 the
		// counter no longer resets at 9, so it climbs to 200, and then the sequence restarts at
		// row 12.
		counter++;
		if(counter == 9) { // Advance every 9 frames
			if(row > 0){ // Don't restart animation, just set back to 12 at 200.
				row--;
				counter = 0;
			}
		}else if(counter >= 200){ // Wait for a while...
			row = 12;
			counter = 0;
		}
		
		// Each row selects a 1/13-high band of the sprite sheet, since 0.076923 is about 1/13. For
		// example, row 12 samples from v=0.923, and column 0 takes the left 0.45 of the width.
		GUI.DrawTextureWithTexCoords(miniLogoRect,miniLogo,new Rect(0.5f*column,0.076923f*row,0.45f,0.076923f),true);
		Event logoEvent = Event.current;
		// No GUI.Button covers the logo, so its click is detected by testing the raw MouseDown
		// event against the logo rect.
		if(logoEvent.type == EventType.MouseDown && 
		   miniLogoRect.Contains(logoEvent.mousePosition)){
			FOG.API.GoToFog();
		}
		
		Rect iconRect;
		int i = 0;
		// The offset of 70 clears the 64-wide logo drawn at x=5, and the 150-wide avatar moves the
		// offset to 220.
		int offset = 70;
		int step = IconSize + IconSpacing;
		
		if(ShowAvatar){
			GUI.DrawTexture(new Rect(offset,Screen.height-50,150,50),avatar);
			offset = 220;
		}
		
		for(int j = 0; j < buttonList.Length; j++){
			if(buttonList[j].showButton){
				// Because i counts only the shown buttons, hidden ones leave no gaps. With sizes
				// 50 and 5, the icons land at x=70, 125 and 180.
				iconRect = new Rect(offset+step*i,Screen.height-IconSize,IconSize,IconSize);
				GUI.DrawTexture(iconRect,buttonList[j].buttonTex);
				if(GUI.Button(iconRect,string.Empty)){
					FOG.API.GoToExternalURL(buttonList[j].buttonURL);
				}
				i++;
			}
		}
		
	}
	
	private void loadAssets(){
		_stripe = (Texture)Resources.Load("GradStripe"); 
		_moreGamesButton = (Texture)Resources.Load("moreGames");
		_overlay = (Texture)Resources.Load("overlay");
		_miniLogo = (Texture)Resources.Load("miniLogo_Sprite");

		customSkin = (GUISkin)Resources.Load("GradientStyle");

		miniLogo = (Texture)Resources.Load("miniLogo_Sprite");
		// The bilinear filter blends these few pixels across the 7388-wide strip, and clamping
		// stops the edge colours from wrapping.
		gradiant = new Texture2D(10, 1);
		// Color takes channel values in 0..1, so each 0..255 value is divided by 255.
		gradiant.SetPixel(1, 1, new Color(152f/255,0,0));
		gradiant.SetPixel(2, 1, new Color(255f/255,153f/255,0));
		gradiant.SetPixel(3, 1, new Color(255f/255,204f/255,0));
		gradiant.SetPixel(4, 1, new Color(153f/255,204f/255,0));
		gradiant.SetPixel(5, 1, new Color(0,153f/255,255f/255));
		gradiant.SetPixel(6, 1, new Color(0,0,204f/255));
		gradiant.SetPixel(7, 1, new Color(102f/255,0,153f/255));
		gradiant.SetPixel(8, 1, new Color(152f/255,0,0));
		gradiant.SetPixel(9, 1, new Color(152f/255,0,0));
		gradiant.SetPixel(10, 1, new Color(152f/255,0,0));
		gradiant.filterMode = FilterMode.Bilinear;
		gradiant.wrapMode = TextureWrapMode.Clamp;
		gradiant.Apply();
		solid = new Texture2D(1, 1);
		solid.SetPixel(1, 1, new Color(152f/255,0,0));
		solid.wrapMode = TextureWrapMode.Clamp;
		solid.Apply();
	}
	
	private void loadButtons(){ 
		androidLogo = (Texture)Resources.Load("Playstore_ico"); 
		windowsLogo = (Texture)Resources.Load("Winstore_ico"); 
		iosLogo = (Texture)Resources.Load("Appstore_ico"); 
		amazonLogo = (Texture)Resources.Load("Amazon_ico"); 
		avatar = (Texture)Resources.Load("Getit_ico"); 
		// This replaces any serialized list, and the order here sets the left-to-right icon order.
		buttonList = new ShopButton[4];
		buttonList[0] = new ShopButton(androidLogo,googleMoreGames,showAndroid);
		buttonList[1] = new ShopButton(iosLogo,iOSMoreGames,showIOS);
		buttonList[2] = new ShopButton(amazonLogo,amazonMoreGames,showAmazon);
		buttonList[3] = new ShopButton(windowsLogo,windowsMoreGames,showWindows);
	}	
	
	
}
