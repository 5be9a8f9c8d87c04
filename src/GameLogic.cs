using UnityEngine;

/// <summary>
/// Points the direction arrow at the signing ring while that ring is off-screen.
/// </summary>
public class GameLogic : MonoBehaviour
{
	public GameObject arrow;

	public void ShowRingDir(Transform ring, bool offScreen)
	{
		arrow.renderer.enabled = offScreen;
		if (offScreen) {
			arrow.transform.LookAt(ring);
		}
	}
}
