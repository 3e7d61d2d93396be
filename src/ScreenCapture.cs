using UnityEngine;

/// <summary>
/// takeHiResShot is true only while a screenshot is being taken, so the buttons stay out of it.
/// </summary>
public class ScreenCapture : MonoBehaviour {
	public static bool takeHiResShot = false;
}
