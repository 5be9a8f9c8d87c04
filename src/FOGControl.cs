using UnityEngine;
using System.Collections.Generic;


public class FOGControl : MonoBehaviour {

	public bool debugOutput = true; // Whether to show button state in the debug label.
	public bool usesKeyboard = true; // Whether this control should track keyboard input.
	public UILabel text; // Debug output.

	protected bool isPressed = false; // Tracks whether this control is being pressed.
	protected UIBasicSprite me; // The sprite component connected to the scene object.

	// These are used to size the buttons to fit properly, also for sizing the events.
	protected Bounds myBounds = new Bounds();
	protected Vector3 center = Vector3.zero;
	
	// A list of all controls, and whether or not they are being pressed.
	public static Dictionary<GameObject,ButtonEvent> ButtonStates = new Dictionary<GameObject,ButtonEvent>();
	public static Dictionary<GameObject,Vector2> JoystickAxes = new Dictionary<GameObject,Vector2>();
	public static Dictionary<GameObject, FOGControl> Controls = new Dictionary<GameObject,FOGControl>();

	// A list of possible button events. The Handled state is a cue that the event has been sent to the Update() function.
	// Should not be confused with Down and Up, which are changes from states.
	public enum ButtonEvent{
		Handled,
		ButtonDown,
		ButtonUp
	}

	/// <summary>
	/// Runs in Awake so a control is registered before another script's Update polls it.
	/// Dictionary.Add throws if the same GameObject registers twice.
	/// </summary>
	void Awake(){
		// Get the myBounds for this sprite, and record it's center.
		me = gameObject.GetComponent<UIBasicSprite>();
		// Bounds are relative to the parent, and the joystick's limits are derived from them.
		myBounds = me.CalculateBounds(transform.parent);
		center = me.transform.localPosition;
		Controls.Add(gameObject,this);
		if(this is FOGButton)
			ButtonStates.Add(gameObject,ButtonEvent.Handled);
		if(this is FOGJoystick)
			JoystickAxes.Add(gameObject,Vector2.zero);
	}

	// Use this for initialization
	void Start () {
	 
	}

	// Drop this control's entries from the tables when it goes.
	void OnDestroy(){
		Controls.Remove(gameObject);
		ButtonStates.Remove(gameObject);
		JoystickAxes.Remove(gameObject);
	}

	// Override for your control's keyboard event handling.
	protected virtual void Keyboard(){
		print (gameObject.name + " keyboard");
	}

	// Override for debug output.
	protected virtual void DebugOutput(){
		print (gameObject.name + " debugOutput");
	}
	
	// Update is called once per frame
	void Update () {
		if(usesKeyboard) Keyboard();
		if(debugOutput && text) DebugOutput();

	
	}

	/// <summary>
	/// With no target it changes this control's own sprite; otherwise it needs a UITexture on the
	/// target and does nothing if there is none.
	/// </summary>
	public void swapGraphic(Texture t, GameObject which = null){
		UIBasicSprite p;
		if(which == null)
				p = me;
		else p = which.GetComponent<UITexture>();

		if(p == null) return;
		p.mainTexture = t;
	}

	/// <summary>
	/// The cast to UISprite throws when which is null and this control's sprite is not a UISprite.
	/// </summary>
	public void swapGraphic(string s, GameObject which = null){
		UIBasicSprite p;
		if(which == null)
			p = me;
		else p = which.GetComponent<UISprite>();
		
		if(p == null) return;
		((UISprite)p).spriteName = s;
	}

	// Makes calls to a control easy. Returns a ButtonEvent.
	public static ButtonEvent Handle(GameObject button){
		if(ButtonStates.ContainsKey(button))
				return ((FOGButton)Controls[button]).Handle();
		return ButtonEvent.Handled;
	}

	/// <summary>
	/// Returns zero for an unknown object, the same as a centred stick.
	/// </summary>
	public static Vector2 GetJoystick(GameObject joystick){
		if(JoystickAxes.ContainsKey(joystick))
			return JoystickAxes[joystick];
		return Vector2.zero;
	}




}
