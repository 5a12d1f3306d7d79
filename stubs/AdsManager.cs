// A plain stand-in for the ad networks: it shows no ad and grants no reward, it only logs
// each request.
using System.Runtime.CompilerServices;
using UnityEngine;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager ();

	static void Request ([CallerMemberName] string ad = "")
	{
		MonoBehaviour.print ("AdsManager " + ad);
	}

	public void ShowBannerAtBottom () => Request ();
	public void HideBanner () => Request ();
	public void ShowUnityAdd () => Request ();
	public void rewardedvideoo () => Request ();
	public void Evnonix_Heyzapp () => Request ();
	public void ShowAppLovin () => Request ();
	public void Evnonix_AdmobInterstitial () => Request ();
}
