using UnityEngine;



/// <summary>
/// Match-end handler: every load of this scene grants 1000 coins in its Start.
/// </summary>
public class levelcomp : MonoBehaviour
{
	public static bool abc;

	void Start ()
	{
		PlayerPrefs.SetInt ("tcoins", PlayerPrefs.GetInt ("tcoins") + 1000);

		abc = false;

		AdsManager.Instance.ShowAppLovin ();
		AdsManager.Instance.ShowAppLovin ();

	}

	void Update ()
	{




	}

	public void restart ()
	{
		// Read and cleared by Mainmenue.Start so scene 1 opens on mode selection.
		abc = true;

		Application.LoadLevel (1);
	}

	public void home ()
	{
		Application.LoadLevel (0);
	}

}
