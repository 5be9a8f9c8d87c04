using UnityEngine;

/// <summary>
/// Button state lives in the static ButtonStates table keyed by this GameObject; touch, keyboard
/// and polling all write or read that one entry.
/// </summary>
public class FOGButton : FOGControl {

	public KeyCode key; // The keyboard key assigned to this button.
	public bool continuousPress = false; // Toggle the button to detect a constant press.
	
	// Use this for initialization
	void Start () {
		
	}
	
	protected override void Keyboard(){
		if(key == KeyCode.None) return; // Exit if there is no key binded.

		// With continuousPress, holding the key rewrites ButtonDown every frame; releasing it
		// writes ButtonUp in both modes.
		if(continuousPress){
			if(Input.GetKey(key))
				ButtonStates[this.gameObject] = FOGControl.ButtonEvent.ButtonDown;

		}else {
			if(Input.GetKeyDown(key))
				ButtonStates[this.gameObject] = FOGControl.ButtonEvent.ButtonDown;
		}
		
		if(Input.GetKeyUp(key))
			ButtonStates[this.gameObject] = FOGControl.ButtonEvent.ButtonUp;

	}

	protected override void DebugOutput(){
		if(isPressed)
			text.text = this.gameObject.name +" down";
		else
			text.text = this.gameObject.name + " up";
	}
	
	/// <summary>
	/// Called by NGUI on touch down and up; it sets the shared state and isPressed directly.
	/// </summary>
	public void OnPress (bool isDown)
	{
		print (this.gameObject.name + " clicked: " + isDown);
		ButtonStates[this.gameObject] = isDown ? FOGControl.ButtonEvent.ButtonDown : ButtonEvent.ButtonUp;
		isPressed = isDown;
		
	}

	/// <summary>
	/// Reading consumes the event: a normal button reads ButtonDown once and then Handled. A
	/// continuous button keeps reporting ButtonDown until it reads ButtonUp.
	/// </summary>
	public FOGControl.ButtonEvent Handle(){
		FOGControl.ButtonEvent returnable = ButtonStates[this.gameObject];
		if(!continuousPress)
			ButtonStates[this.gameObject] = ButtonEvent.Handled;
		else
			if(returnable == ButtonEvent.ButtonUp)
			ButtonStates[this.gameObject] = ButtonEvent.Handled;
		
		return returnable;
	}
}
