using UnityEngine;

/// <summary>
/// Each level tile carries this script; its number comes from the first child's TextMesh label.
/// </summary>
public class LevelSelect : MonoBehaviour {
	/// <summary>
	/// Static so the chosen level survives loading the next scene; stays 0 until a tile is tapped.
	/// </summary>
	public static int LevelNo = 0;
	public int myLevel;
	
	// Use this for initialization
	void Start () {
		// Throws if the first child has no TextMesh or its text is not a plain integer.
		myLevel = int.Parse(gameObject.transform.GetChild(0).GetComponent<TextMesh>().text);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown()
	{
		LevelNo = myLevel;
		
		// Opens the scene at build index 1; LevelNo must be set before this call.
		Application.LoadLevel(1);
	}
}
