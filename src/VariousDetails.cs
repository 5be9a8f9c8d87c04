using UnityEngine;

public class VariousDetails : MonoBehaviour {
	
	public Texture[] tswap;
	public GameObject buttonT;

	public string[] sswap;
	public GameObject buttonS;

	public GameObject victim;

	protected int swapIndex; // Position in the swap cycles.

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
				Application.Quit();

		// Both buttons share one counter swapIndex, so pressing one advances the other's cycle; the
		// bounds check resets swapIndex to 0 before indexing either array.
		if(FOGControl.Handle(buttonT) == FOGControl.ButtonEvent.ButtonDown){
			if(swapIndex >= tswap.Length)
					swapIndex = 0;
			FOGControl.Controls[buttonT].swapGraphic(tswap[swapIndex]);
			swapIndex++;
		}

		if(FOGControl.Handle(buttonS) == FOGControl.ButtonEvent.ButtonDown){
			if(swapIndex >= sswap.Length)
					swapIndex = 0;
			FOGControl.Controls[buttonS].swapGraphic(sswap[swapIndex],victim);
			swapIndex++;
		}

	}
}
