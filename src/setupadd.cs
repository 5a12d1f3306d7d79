using UnityEngine;

public class setupadd : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		

	}

	// Update is called once per frame
	void Update ()
	{
		// Flag set elsewhere; cleared right after so the interstitial shows once per request.
		if (PlayerPrefs.GetInt ("adds") == 1) {
			AdsManager.Instance.Evnonix_AdmobInterstitial ();
		
			PlayerPrefs.SetInt ("adds", 0);
		}
	}
}
