using UnityEngine;

public class Propeller : MonoBehaviour
{
	public float speed=1;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// speed is in degrees per second about the local z axis.
		transform.Rotate(0,0,Time.deltaTime*speed);
	}
}
