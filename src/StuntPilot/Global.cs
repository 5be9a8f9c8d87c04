/*
 * Sets up a persistent object that holds game-wide settings, static references and screen-sized
 * layout rectangles. Start switches the language, keeps the object across scene loads, reads the
 * invert-Y preference and copies the inspector's loading texture and propellers into statics.
 * Update scales the skin's font sizes once per run and handles the back key. OnApplicationQuit
 * divides those sizes back, so Start must run before the statics are read.
 */
using UnityEngine;
using System;
namespace StuntPilot
{
	public class Global : MonoBehaviour
	{
		//screen settings
		public const int baseWidth		= 640;//640x400 surface
		public const int baseHeight		= 400;
		
		//user preference settings
		public const string LEVEL_TIME_PREF	= "levelTime";
		public const string INVERT_Y_PREF	= "invertY";
		public const string MAX_LEVEL_PREF	= "maxLevel";
		
		//localized string constants
		public const string _PLAY_			= "_PLAY_";
		public const string _CONTINUE_		= "_CONTINUE_";
		public const string _INVERT_Y_		= "_INVERT_Y_";
		public const string _FLY_			= "_FLY_";
		public const string _LIVES_			= "_LIVES_";
		public const string _CONGRATS_		= "_CONGRATS_";
		public const string _LEVEL_TIME_	= "_LEVEL_TIME_";
		public const string _FAILED_		= "_FAILED_";
		public const string _GAME_OVER_		= "_GAME_OVER_";
		public const string _ALL_COMPLETE_	= "_ALL_COMPLETE_";
		public const string _OVERALL_TIME_	= "_OVERALL_TIME_";
		public const string _AVG_TIME_		= "_AVG_TIME_";
		
		//for game feel
		public bool		invertAxis			= false;
		
		//for skinning
		public GUISkin			skin 		= null;
		public static GameObject myInstance	= null;
		public Texture2D		loading		= null;
		public static Texture2D loadingScreen	= null;
		public Texture2D[]		myPropeller	= null;

		public String SystemLanguage = "EN";

		public static bool 	scaledSkin	= false;

		/// <summary>
		/// These static rectangles are computed once, from the screen size when the class is first
		/// used, and do not follow later resolution changes.
		/// </summary>
		public static Rect InHouseRect	= new Rect (Screen.width * 0.2f, Screen.height * 0.85f, 
		                                    Screen.width * 0.6f, Screen.height * 0.15f);

		public static Rect InHouseBigRectMain = new Rect(Screen.height*0.05f, Screen.height*0.45f - 45, Screen.height/2, Screen.height/2);
		/// <summary>
		/// A square of side 0.58 of the screen height, centred vertically and centred within the
		/// left half of the screen; at 1280x720 the side is 417.6, x is 111.2 and y is 151.2.
		/// </summary>
		public static Rect InHouseBigRect = new Rect((Screen.width/2-0.58f*Screen.height)/2, Screen.height/2-0.58f*Screen.height/2, 0.58f*Screen.height, 0.58f*Screen.height);
		public static Rect InHouseBigRectFail = new Rect((Screen.width/2-0.58f*Screen.height)/2, Screen.height/2-0.53f*Screen.height/2, 0.58f*Screen.height, 0.58f*Screen.height);

		public static bool  isLoading = false;

		// Use this for initialization
		void Start () 
		{

			Language.SwitchLanguage (SystemLanguage);

			//persist
			DontDestroyOnLoad(this.gameObject);
			myInstance = this.gameObject;
			
			//load user prefs
			loadPrefs();
			
			//loading screen
			if (loading) {
				loadingScreen = loading;
			}

			if(myPropeller !=null && myPropeller.Length > 0)
			{
				propeller = myPropeller;
			}

		}
		void Update()
		{
			//screen resolution scaling
			if (!scaledSkin) {
				skin.label.fontSize = (int)(skin.label.fontSize * global::Global.aspect);
				skin.button.fontSize = (int)(skin.button.fontSize * global::Global.aspect);
				skin.toggle.fontSize = (int)(skin.toggle.fontSize * global::Global.aspect);
				
				for (int i=0; i<skin.customStyles.Length; i++) {
					skin.customStyles[i].fontSize = (int)(skin.customStyles[i].fontSize * global::Global.aspect);
				}
				
				scaledSkin = true;
			}

			if (Input.GetKeyDown(KeyCode.Escape)) {
				// The user pressed the back button.
				isLoading = false;

				// In the level-select scene, loadMainMenu is set as OnAdExit before
				// ShowInterstitial is called, and isLoading is set to true.
				if (Application.loadedLevelName == "alllevels") {
					isLoading = true;
					global::Global.myInstance.OnAdExit = loadMainMenu;
					global::Global.ShowInterstitial();
				}
				else if (MainMenuScript.menuState != MainMenuScript.enumMenuState.Menu) {
					//hide current popup and goto main
					MainMenuScript.menuState = MainMenuScript.enumMenuState.GoBack;
					global::Global.LoadInterstitial(1);
				}
				else {
					Application.Quit();
				}
					
			}
		}

		void loadMainMenu() {
			Application.LoadLevel("mainmenu");
		}

		void OnLevelWasLoaded(int level){
			if(level <= 1) { isLoading = false; }
		}
		
		void OnApplicationQuit() 
		{
			//fix fonts
			skin.label.fontSize		= (int)Mathf.Round(skin.label.fontSize / global::Global.aspect);
			skin.button.fontSize	= (int)Mathf.Round(skin.button.fontSize / global::Global.aspect);
			skin.toggle.fontSize	= (int)Mathf.Round(skin.toggle.fontSize / global::Global.aspect);
			
			for (int i=0; i<skin.customStyles.Length; i++) {
				skin.customStyles[i].fontSize = (int)Mathf.Round(skin.customStyles[i].fontSize / global::Global.aspect);
			}
		}
		
		//load user prefs
		void loadPrefs() 
		{
			//invert controls?
			invertAxis	= (PlayerPrefs.HasKey(INVERT_Y_PREF)) ? (PlayerPrefs.GetInt(INVERT_Y_PREF) > 0) : false;
		}

		public static Texture2D[] propeller	= null;
		public static GameLogic game		= null;
	}
}
