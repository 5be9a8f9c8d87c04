using UnityEngine;

public class VariousDetails : MonoBehaviour {
	
	public Texture[] tswap;
	public GameObject buttonT;

	public string[] sswap;
	public GameObject buttonS;

	public GameObject victim;

	protected int i; // Counter.

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
				Application.Quit();

		// Both buttons share one counter i, so pressing one advances the other's cycle; the bounds
		// check resets i to 0 before indexing either array.
		if(FOGControl.Handle(buttonT) == FOGControl.ButtonEvent.ButtonDown){
			if(i >= tswap.Length)
					i = 0;
			FOGControl.Controls[buttonT].swapGraphic(tswap[i]);
			i++;
		}

		if(FOGControl.Handle(buttonS) == FOGControl.ButtonEvent.ButtonDown){
			if(i >= sswap.Length)
					i = 0;
			FOGControl.Controls[buttonS].swapGraphic(sswap[i],victim);
			i++;
		}

	}
}
