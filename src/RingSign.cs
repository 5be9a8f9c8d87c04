/*
 * Shows a ring's indicator: while enabled, its alpha pulses and GameLogic is asked to show the
 * ring's direction. The public signing flag drives this.
 */
using UnityEngine;

public class RingSign : MonoBehaviour
{
	public GameObject indicator;
	public GameObject ring;
	public float colorDumping=2;

	public bool signing;
	private bool signEnabled;

	private GameLogic gameLogic;


	// Use this for initialization
	void Start ()
	{
		Color color=indicator.renderer.material.color;
		color.a=0;
		indicator.renderer.material.color=color;

		GameObject gameControl=GameObject.Find("GameControl");
		gameLogic=gameControl.transform.GetComponent<GameLogic>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (signEnabled) {
			Color color=indicator.renderer.material.color;
			// Pulse speed scales with colorDumping; alpha stays within 0 to 1.
			color.a=Mathf.PingPong(Time.time*colorDumping,1f);
			indicator.renderer.material.color=color;

			gameLogic.ShowRingDir(transform,!ring.renderer.isVisible);
		}

		// The enabled block runs before this sync, so a change to signing takes effect on the next
		// frame; turning it off also hides the indicator.
		if (signing != signEnabled) {
			signEnabled=signing;
			if (!signEnabled) {
				Color color=indicator.renderer.material.color;
				color.a=0;
				indicator.renderer.material.color=color;
			}
		}
	}
}
