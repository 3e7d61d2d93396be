// Stand-ins for the ad services, which are not rebuilt: UnityAdsHelper and GUITextureButton (the
// rewarded-ad helper and the base of PlayV4VCAdButton), and Menu, the ad manager component that
// the scenes keep on "publicidadadmob". An ad is always ready and, shown, is watched to the end;
// Menu keeps and logs what it was asked to show or hide.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UnityAdsHelper
{
	public static bool IsReady() { return true; }

	public static void ShowAd(string zoneID, Action handleFinished)
	{
		Debug.Log("Ad stand-in: ad of zone " + zoneID + " watched");
		handleFinished();
	}
}

// A button drawn with a texture; the engine's OnMouseUp presses it.
public class GUITextureButton : MonoBehaviour
{
	public virtual void Start() { }
	public virtual void PerformButtonPressLogic() { }
	void OnMouseUp() { PerformButtonPressLogic(); }
}

public class Menu : MonoBehaviour
{
	// What was asked, in order: "MuestraCompleto", "OcultaTodos", "MuestraBanner".
	public readonly List<string> shown = new List<string>();
	public bool bannerVisible = true;

	public void MuestraCompleto() { Keep("MuestraCompleto"); }
	public void OcultaTodos() { bannerVisible = false; Keep("OcultaTodos"); }
	public void MuestraBanner() { bannerVisible = true; Keep("MuestraBanner"); }

	void Keep(string what)
	{
		shown.Add(what);
		Debug.Log("Ad stand-in: " + what);
	}
}
