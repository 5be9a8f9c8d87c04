/*
 * Attachable Unity component whose Start and Update hooks are empty, so it currently changes
 * nothing.
 */
using UnityEngine;

public class GuiScale : MonoBehaviour {
	#region MonoBehaviour implementation
	void Start () {
	}
	void Update () {
	}
	#endregion
}
