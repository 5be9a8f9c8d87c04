/*
 * Runs the main menu as a state machine in the static menuState. OnGUI draws the buttons and
 * changes state on clicks, and FixedUpdate moves the camera and the fade timer. Play in Menu turns
 * the camera toward targetRot and ends in Start. There, play shows an interstitial whose exit
 * callback, OnAdExit, fades to black and loads "alllevels". GoBack turns the camera back and
 * returns to Menu.
 */
using UnityEngine;
using StuntPilot;

public class MainMenuScript : MonoBehaviour
{
	public GUISkin skin;
	public Texture2D titleTexture;
	public Camera cam;
	public float rotationTime=3;
	/// <summary>
	/// Seconds left in a camera turn; the forward turn and the turn back both reload it from
	/// rotationTime.
	/// </summary>
	private float rotationTimer;
	private float fadeTimer;
	public float fadeTime=2;
	public GameObject fadePlane;
	public static enumMenuState menuState;
	private bool invertAxis;

	private Global globalScript;

	private Vector3 targetRot=new Vector3(355.08f,25.89f,0);
	private Vector3 initialRot;

	public enum enumMenuState
	{
		Menu=0,
		StartMove=1,
		Moving=2,
		Start=3,
		StartFade=4,
		FadeOut=5,
		GoBack=6,
		GoingBack=7
	}

	private GameObject globalObject;
	// Use this for initialization
	void Start ()
	{
		globalObject = GameObject.Find("Global");
		globalScript=globalObject.transform.GetComponent<Global>();

		menuState=enumMenuState.Menu;
		// Kept so the GoingBack turn can return the camera to its rotation at scene start.
		initialRot=cam.transform.rotation.eulerAngles;

		Global.LoadInterstitial(1);

		// Cleared so an old callback on the shared Global instance cannot fire; it is set again
		// only by play in Start.
		Global.myInstance.OnAdExit=null;
	}

	public Texture2D playButton;
	public Texture2D buttonInvertUp;
	public Texture2D buttonInvertDown;
	public Texture2D moreGamesT;
	public Texture2D moreAppsT;

	private Rect playRect=new Rect();
	private Rect invertRect=new Rect();
	private Rect moreGamesRect=new Rect();
	private Rect moreAppsRect=new Rect();
	
	void FixedUpdate ()
	{
		// Entry states only load a timer and advance, so the matching block below runs in the same
		// step.
		if (menuState == enumMenuState.StartMove) {
			rotationTimer=rotationTime;
			menuState=enumMenuState.Moving;
		}
		if (menuState == enumMenuState.Moving) {
			if(rotationTimer>0){
				rotationTimer-=Time.deltaTime;
				
				Vector3 v=cam.transform.rotation.eulerAngles;
				float dif = targetRot.y - v.y;
				// Wraps a negative gap into 0 to 360 so the turn always increases yaw.
				if(dif<0) dif=360+dif;

				// Moves a fraction of the remaining gap each step, easing out: a 100 degree gap
				// with deltaTime 0.02 gives a turn of 14 degrees.
				dif=Mathf.Lerp(0,dif,Time.deltaTime*7);
				v.y+=dif;
				cam.transform.rotation=Quaternion.Euler(v);
		
			}else{
				// The easing never fully closes the gap, so the end of the timer snaps exactly to
				// targetRot.
				cam.transform.rotation=Quaternion.Euler(targetRot);
				menuState=enumMenuState.Start;
			}
		}

		if (menuState == enumMenuState.StartFade) {
			if(!fadePlane.renderer.enabled){
				fadePlane.renderer.enabled=true;
			}
			fadeTimer=fadeTime;
			Global.isLoading=true;
			menuState=enumMenuState.FadeOut;
		}
		if (menuState == enumMenuState.FadeOut) {
			if(fadeTimer>0){
				fadeTimer-=Time.deltaTime;
				// Clear when fadeTimer equals fadeTime and black at zero; with fadeTime 2 and 1
				// second left it is half way.
				fadePlane.renderer.material.color=Color.Lerp(Color.black,Color.clear,fadeTimer/fadeTime);
			}else{
				Application.LoadLevel("alllevels");
			}
		}
		if (menuState == enumMenuState.GoBack) {
			rotationTimer=rotationTime;
			menuState=enumMenuState.GoingBack;
		}
		if (menuState == enumMenuState.GoingBack) {
			if(rotationTimer>0){
				rotationTimer-=Time.deltaTime;
				
				Vector3 v=targetRot;
				float dif = initialRot.y - targetRot.y;
				// Uses the elapsed fraction of rotationTime, so yaw changes linearly over the
				// turn.
				dif=Mathf.Lerp(0,dif,(rotationTime-rotationTimer)/rotationTime);
				v.y-=dif;
				
				// Once yaw would fall below initialRot minus a full turn, snaps to initialRot and
				// zeroes the timer so the next step ends in Menu.
				if(initialRot.y-360<=v.y){
					cam.transform.rotation=Quaternion.Euler(v);
				}else{
					cam.transform.rotation=Quaternion.Euler(initialRot);
					rotationTimer=0;
				}
			}else{
				cam.transform.rotation=Quaternion.Euler(initialRot);
				menuState=enumMenuState.Menu;
				Global.LoadInterstitial(1);
			}
		}

	}

	private bool AdShown;
	void OnGUI(){
		// Rects are rebuilt on every call from the current screen size and Global's ad rects.
		playRect=new Rect(Screen.width-10*Global.aspect-Global.InHouseRect.height,Screen.height-Global.InHouseRect.height-50,Global.InHouseRect.height,Global.InHouseRect.height);
		invertRect=new Rect(10*Global.aspect,Screen.height-Global.InHouseRect.height*2-50,Global.InHouseRect.height*buttonInvertDown.width/buttonInvertDown.height*2,Global.InHouseRect.height*2);
		// Centred at 0.9/3 of the gap between the big ad rect and the play button; moreGamesRect
		// uses 2.1/3.
		moreAppsRect=new Rect(Global.InHouseBigRectMain.xMax+0.9f*(playRect.xMin-Global.InHouseBigRectMain.xMax)/3 - Global.InHouseRect.height*moreAppsT.width/moreAppsT.height/2 ,Screen.height-Global.InHouseRect.height,Global.InHouseRect.height*moreAppsT.width/moreAppsT.height,Global.InHouseRect.height);
		moreGamesRect=new Rect(Global.InHouseBigRectMain.xMax+2.1f*(playRect.xMin-Global.InHouseBigRectMain.xMax)/3 - Global.InHouseRect.height*moreGamesT.width/moreGamesT.height/2 ,Screen.height-Global.InHouseRect.height,Global.InHouseRect.height*moreGamesT.width/moreGamesT.height,Global.InHouseRect.height);
		
		GUI.skin=skin;

		if(menuState==enumMenuState.Menu){
			AdShown=Global.drawInHouseAd(Global.InHouseBigRectMain,AdShown);
		}
		if (menuState == enumMenuState.Menu) {
			
			GUI.DrawTexture(new Rect(10*Global.aspect,10*Global.aspect,titleTexture.width*Global.aspect,titleTexture.height*Global.aspect),titleTexture);
			if(GUI.Button(playRect,playButton)){
				Global.LoadInterstitial(1);

				menuState=enumMenuState.StartMove;

			}
		}else if(menuState==enumMenuState.Start){
			if(GUI.Button(playRect,playButton)){
				// The fade starts only after the interstitial exits and calls OnAdExit.
				Global.myInstance.OnAdExit=OnAdExit;
				Global.ShowInterstitial();
			}

			if(GUI.Button(invertRect,globalScript.invertAxis?buttonInvertDown:buttonInvertUp)){
				globalScript.invertAxis=!globalScript.invertAxis;
				// Persisted as 1 or 0 under Global.INVERT_Y_PREF.
				PlayerPrefs.SetInt(Global.INVERT_Y_PREF,globalScript.invertAxis?1:0);
				PlayerPrefs.Save();
			}
		}
		else if(Global.isLoading)
		{
			// The overlay fades in as the fade plane darkens: alpha falls from 1 to 0, so opacity
			// rises from 0 to 1.
			float alpha=fadeTimer/fadeTime;
			Color oldColor=GUI.color;
			
			GUI.color=new Color(1f,1f,1f,1f-alpha);
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Global.loadingScreen);
			if(Global.propeller!=null && Global.propeller.Length>0){
				// Picks a frame from the fractional part of Time.time, one cycle per second: 8
				// frames at time 3.3 give frame 2.
				int index=Mathf.FloorToInt((Time.time-Mathf.Floor(Time.time))*Global.propeller.Length);
				GUI.DrawTexture(new Rect(Screen.width/2-Screen.height/4,Screen.height/2,Screen.height/2,Screen.height/2),Global.propeller[index]);
			}

			GUI.color=oldColor;	
		}
	}

	public void OnAdExit(){
		menuState=enumMenuState.StartFade;
		Global.LoadInterstitial(1);
	}
}
