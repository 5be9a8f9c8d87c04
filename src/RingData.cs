using UnityEngine;

/// <summary>
/// Holds ring links; nextRing chains rings, first and end mark the ends.
/// </summary>
public class RingData : MonoBehaviour
{
	public bool first;
	public bool end;
	public GameObject nextRing;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
