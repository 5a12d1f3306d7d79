/*
 * Runs in the result scene. Start adds 1000 coins each time it runs. restart sets the flag
 * Mainmenue reads and loads scene 1, while home loads scene 0.
 */
using UnityEngine;



public class levelcomp : MonoBehaviour
{
	public static bool restarted;

	void Start ()
	{
		PlayerPrefs.SetInt ("tcoins", PlayerPrefs.GetInt ("tcoins") + 1000);

		restarted = false;

		AdsManager.Instance.ShowAppLovin ();
		AdsManager.Instance.ShowAppLovin ();

	}

	void Update ()
	{




	}

	public void restart ()
	{
		restarted = true;

		Application.LoadLevel (1);
	}

	public void home ()
	{
		Application.LoadLevel (0);
	}

}
