using UnityEngine;


/// <summary>
/// The thumb sprite is a child of the pad sprite; values read through GetJoystick lie in -1..1 on
/// each axis, magnitude at most 1.
/// </summary>
public class FOGJoystick : FOGControl {

	// Which way does this joystick track axis? It's relative to the pad sprite (transform.parent).
	public enum JoystickAxis{
		Horizontal,
		Vertical,
		EightWay
	}

	protected UIBasicSprite pad; // The pad sprite in the scene.
	protected float radius; // When the thumb is being dragged, it should not go outside this circle.
	protected TweenPosition snapTween; // When released, the thumb is tweened back to it's center.
	protected TweenAlpha alphaTween; // When tapped, the thumb disappears. When released, it appears.

	public JoystickAxis axis = JoystickAxis.EightWay; // Which of the three axis to track.

	// All of these are positions in the pad's space, as the thumb's localPosition is.
	protected Bounds padBounds = new Bounds();
	protected Vector3 min = Vector3.zero;
	protected Vector3 max = Vector3.zero;


	// Used for raw or scaled movement, useful for thumbsticks on the right as well as left.
	// -1..1 for both.
	public Vector2 dXY = new Vector2();

	protected int touchID = int.MinValue; // Useful to track multi-touch events.

	protected Vector3 absoluteDrag = Vector3.zero;

	// Return input on our horizontal axis and vertical axes.
	public float getAxisX(){ return dXY.x; }
	public float getAxisY(){ return dXY.y; }

	// Use this for initialization
	void Start () {
		pad = transform.parent.gameObject.GetComponent<UIBasicSprite>();
		if(pad){
			padBounds = pad.CalculateBounds();
			// Based upon which axis we are controlling, we need to track our min/max values.
			// They should be consistent for our axis, and zero on the other coords.
			if(axis == JoystickAxis.Horizontal){
				// The travel range is the pad's half-width minus half the thumb's half-width,
				// centred on the thumb's start. For example, pad extents 100 and thumb extents 40
				// allow 80 each way.
				min = new Vector3(transform.localPosition.x-(padBounds.extents.x - myBounds.extents.x/2),transform.localPosition.y,0);
				max = new Vector3(padBounds.extents.x-myBounds.extents.x/2 + transform.localPosition.x,transform.localPosition.y,0);
			}else if(axis == JoystickAxis.Vertical){
				min = new Vector3(transform.localPosition.x,transform.localPosition.y-(padBounds.extents.y - myBounds.extents.y/2),0);			
				max = new Vector3(transform.localPosition.x,padBounds.extents.y-myBounds.extents.y/2 + transform.localPosition.y,0);
			}else{
				min = new Vector3(transform.localPosition.x-(padBounds.extents.x - myBounds.extents.x/2),transform.localPosition.y-(padBounds.extents.y - myBounds.extents.y/2),0);			
				max = new Vector3(padBounds.extents.x-myBounds.extents.x/2 + transform.localPosition.x,padBounds.extents.y-myBounds.extents.y/2 + transform.localPosition.y,0);
			}
		}
		// Our radius is the maximum distance we can get from center.
		radius = Mathf.Max((max-center).x,(max-center).y);
		// Tween the joystick back to it's normal position when released.
		snapTween = gameObject.AddComponent<TweenPosition>();
		// Tween the alpha of the thumb to show anchoring. When released, tween the joystick back into the circle.
		alphaTween = pad.gameObject.AddComponent<TweenAlpha>();
		alphaTween.enabled = false;
		alphaTween.from = 1f;	// Normal alpha.
		alphaTween.to = 75f/255f; // About 30% alpha.

	}

	/// <summary>
	/// snapTween and alphaTween are created in Start, so an OnEnable that runs before Start would
	/// hit nulls; the exception is swallowed.
	/// </summary>
	void OnEnable(){
		try{ // Since there is a race as to which object is enabled first.
			AnimateBack();
		}catch{}
	}

	protected override void DebugOutput(){
		// Dump this joystick's state to the debugOutput label.
		text.text = (touchID == int.MinValue ? "No Touch" : "Touch #" + touchID + "\nX: " + dXY.x + ",\nY: " + dXY.y+"\n|dXY|: "+dXY.magnitude);
	}

	// Tap the computer keyboard keys to control the UI and the scene.
	protected override void Keyboard(){
		float joystickX = Input.GetAxis("Horizontal");
		float joystickY = Input.GetAxis("Vertical");
		Vector2 keyboard = new Vector2(joystickX,joystickY);

		if((axis == JoystickAxis.Horizontal && joystickX != 0) ||
		   (axis == JoystickAxis.Vertical && joystickY != 0)){
			drag (keyboard);
			// Set our raw values.
			if(!isPressed)
				dXY = axis == JoystickAxis.Horizontal ? new Vector2(joystickX/(max-center).x,0) : new Vector2(0,joystickY/(max-center).y);
		}else if(axis == JoystickAxis.EightWay && (joystickX != 0 || joystickY !=0)){
			drag (keyboard);
			// Set our raw values.
			if(!isPressed){ 
				dXY = new Vector2(joystickX/(max-center).x,joystickY/(max-center).y);
				if(dXY.magnitude > 1) dXY = dXY.normalized;
			}

		}else if(!snapTween.enabled && !isPressed){
			AnimateBack ();
		}

		// This is written every frame, so keyboard polling keeps the table current even when idle.
		JoystickAxes[this.gameObject] = dXY;
	}

	// Called when the screen is tapped on the joystick.
	public void OnPress (bool isDown)
	{
		isPressed = isDown;
		if(isDown){
			alphaTween.enabled = true; alphaTween.PlayForward(); 
			print (axis+" pressed");
			// The touch ID is kept for the debug label only.
			touchID = UICamera.currentTouchID;
		}else{
			print (axis+" released");
			AnimateBack();
		}
	}

	// Called while OnPress is also called.
	public void OnDrag(Vector2 delta){
		absoluteDrag = transform.localPosition + new Vector3(delta.x,delta.y);
		// Each axis's offset from center is divided by its reach; a single-axis stick then zeroes the
		// other component, because the division there by zero is meaningless.
		dXY = new Vector2((Mathf.Clamp(absoluteDrag.x,min.x,max.x)-center.x)/(max-center).x,(Mathf.Clamp(absoluteDrag.y,min.y,max.y)-center.y)/(max-center).y);
		if(axis == JoystickAxis.Horizontal)
				dXY.y = 0;
		else if(axis == JoystickAxis.Vertical)
				dXY.x = 0;

		if(dXY.magnitude > 1) dXY = dXY.normalized;
		// We have a new position, animate.
		drag (delta);
	}
	
	private void drag(Vector2 delta){
		
		// Stops a running snap-back tween so the thumb is not pulled away from under the finger.
		snapTween.enabled = false; // Stop the joystick thumb from snapping back.
		// Move the thumb, but keep it from being released.
		gameObject.transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x + delta.x,min.x,max.x),
		                                                 Mathf.Clamp(transform.localPosition.y + delta.y,min.y,max.y),0);
		
		// The length is how far we went from center, and shouldn't exceed our radius. Based upon a simple vector normal calculation.
		if((gameObject.transform.localPosition-center).magnitude > radius){
			Vector3 newVector = gameObject.transform.localPosition-center;
			newVector *= (radius/newVector.magnitude);
			gameObject.transform.localPosition = center+newVector;
		}
		// Update the dictionary.
		JoystickAxes[this.gameObject] = dXY;
		
	}
	
	/// <summary>
	/// Resets the value before tweening, so polling reads zero the moment the stick is released.
	/// </summary>
	private void AnimateBack(){
		alphaTween.enabled = true;
		alphaTween.PlayReverse();
		dXY = Vector2.zero;
		JoystickAxes[this.gameObject] = dXY;
		touchID = int.MinValue;
		// Snap the joystick back to center.
		snapTween.enabled = true; 
		snapTween.from = gameObject.transform.localPosition; 
		snapTween.to = center; 
		snapTween.ResetToBeginning(); 
		snapTween.Play();
	}

}
