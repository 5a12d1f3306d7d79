/*
 * Runs the main menu, keeping coin and gem balances in PlayerPrefs so they persist between
 * sessions. Start seeds those balances on first run and resets the match mode. Update grants timed
 * coins, refreshes the labels, applies the sound setting and handles Escape each frame. Button
 * handlers switch between the hud, mode, gem and quit panels, and spend coins to load scene 2 with
 * "twoplayer" set to 1 or 2. The static levelcomp.restarted flag makes the menu reopen on mode
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mainmenue : MonoBehaviour
{
	public GameObject hud;
	public GameObject quitpanel;
	public GameObject loading;
	bool isquit;
	public GameObject soundon;
	public GameObject soundoff;
	public GameObject Mode;
	int Tgemes;
	public GameObject TwoPl;
	public GameObject FourPL;
	public GameObject gem1;
	public GameObject gem2;
	public GameObject gem3;
	public GameObject gemesPanel;
	public Text tcoins;
	public Text Gemes; 
	public GameObject coinspanel1;
	/// <summary>
	/// Seconds left until the next 100-coin grant; it is not saved, so it restarts at 900 on every
	/// scene load.
	/// </summary>
	float coinTimer;
	void Start ()
	{

		coinTimer = 900f;

		isquit = true;
		AdsManager.Instance.ShowBannerAtBottom ();
		// levelcomp.restart sets this before reloading; clearing it here makes later normal loads
		// show the hud instead.
		if (levelcomp.restarted == true) {
			Mode.SetActive (true);
			levelcomp.restarted = false;
		}
		// Seeds balances only when no key exists, so saved values survive restarts.
		if (PlayerPrefs.HasKey ("tcoins") == false) {
			PlayerPrefs.SetInt ("tcoins", 5000);

		}

		if (PlayerPrefs.HasKey ("tgemes") == false) {
			PlayerPrefs.SetInt ("tgemes", 20);

		}
		// Cleared on every menu load; twoplayer and Fourplayer write 1 or 2 just before loading
		// scene 2.
		PlayerPrefs.SetInt ("twoplayer", 0);
		// Hides the hud when the restart branch above has already opened mode selection.
		hud.SetActive (!Mode.activeSelf);
		quitpanel.SetActive (false);

		loading.SetActive (false);
	}

	void Update ()
	{

		coinTimer -= Time.deltaTime;
		// For example, starting from 900 with steady frames, the grant fires after about 899
		// seconds and the count restarts at 900.
		if (coinTimer <= 1f) {
			PlayerPrefs.SetInt ("tcoins", PlayerPrefs.GetInt ("tcoins") + 100);
			coinTimer = 900f;
		}
		print (coinTimer + " " + PlayerPrefs.GetInt ("tcoins"));

		if (PlayerPrefs.GetInt ("showpanel") == 1) {
			PlayerPrefs.SetInt ("showpanel", 0);
		}

		tcoins.text = PlayerPrefs.GetInt ("tcoins").ToString ();
		Gemes.text = PlayerPrefs.GetInt ("tgemes").ToString ();
		print ("tcoins " + PlayerPrefs.GetInt ("tcoins") + " " + "tgemes " + PlayerPrefs.GetInt ("tgemes"));
		// Sound 0 unpauses audio and shows the on icon, and 1 pauses it. Any other stored value
		// leaves both the listener and the icons unchanged.
		if (PlayerPrefs.GetInt ("sound") == 0) {
			AudioListener.pause = false;
			soundon.SetActive (true);
			soundoff.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("sound") == 1) {
			AudioListener.pause = true;
			soundon.SetActive (false);
			soundoff.SetActive (true);
		}

		// Escape first closes an open mode or gem panel. Quit opens only when neither was open,
		// and while the quit panel is showing (isquit false) Escape closes it through no.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			bool modeOpen = Mode.activeSelf;
			bool gemesOpen = gemesPanel.activeSelf;
			if (modeOpen) {
				Back2main ();
			}
			if (gemesOpen) {
				Backhtohud ();
			}
			if (isquit && !modeOpen && !gemesOpen) {
				quit ();
			} else if (!isquit) {
				no ();
			}
		}
	}

	public void play ()
	{
		hud.SetActive (false);
		Mode.SetActive (true);
	
	}

	public void quit ()
	{
		AdsManager.Instance.ShowUnityAdd ();
		quitpanel.SetActive (true);
		hud.SetActive (false);
		// Makes the next Escape close the quit panel rather than reopen it.
		isquit = false;

	}

	public void yes ()
	{
		Application.Quit ();

	}

	public void no ()
	{
		quitpanel.SetActive (false);
		hud.SetActive (true);
		isquit = true;

	}

	public void levelselection (int lvl)
	{
		Application.LoadLevel (lvl);
	
		loading.SetActive (true);

	}

	public void rateus ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=com.bravavik.ludo.champions");
	}

	public void back ()
	{
		hud.SetActive (true);
	}

	public void soundonn ()
	{
		// Update reads 1 as muted: the listener is paused and the soundoff icon is shown.
		PlayerPrefs.SetInt ("sound", 1);
	}

	public void soundofff ()
	{
		PlayerPrefs.SetInt ("sound", 0);
	}
	#region modeselection

	public void twoplayer ()
	{
		AdsManager.Instance.HideBanner ();

		// Example: with 700 coins the match loads and 200 remain. With 499 coins nothing is
		// charged and the coin panel opens instead.
		if (PlayerPrefs.GetInt ("tcoins") >= 500) {
			PlayerPrefs.SetInt ("twoplayer", 1);
			loading.SetActive (true);
			Application.LoadLevel (2);
			FourPL.SetActive (false);

			Mode.SetActive (false);
			PlayerPrefs.SetInt ("tcoins", PlayerPrefs.GetInt ("tcoins") - 500);
		} else {
			coinspanel1.SetActive (true);
		}
	}

	public void cancel ()
	{
		coinspanel1.SetActive (false);

	}

	public void Fourplayer ()
	{
		AdsManager.Instance.HideBanner ();

		// Same flow as twoplayer, with a 1000-coin fee and mode value 2.
		if (PlayerPrefs.GetInt ("tcoins") >= 1000) {
			PlayerPrefs.SetInt ("twoplayer", 2);
			loading.SetActive (true);
			Application.LoadLevel (2);
			TwoPl.SetActive (false);
			FourPL.SetActive (true);
			Mode.SetActive (false);
			PlayerPrefs.SetInt ("tcoins", PlayerPrefs.GetInt ("tcoins") - 1000);
		} else {
			coinspanel1.SetActive (true);
		}
	}
	#endregion
	#region gemes
	public void gemes20 ()
	{
		// Buys 20 gems for 1500 coins. With too few coins nothing happens and no panel is shown.
		if (PlayerPrefs.GetInt ("tcoins") >= 1500) {
			PlayerPrefs.SetInt ("tgemes", PlayerPrefs.GetInt ("tgemes") + 20);
			PlayerPrefs.SetInt ("tcoins", PlayerPrefs.GetInt ("tcoins") - 1500);
		}

	}

	public void gemes30 ()
	{
		if (PlayerPrefs.GetInt ("tcoins") >= 2500) {
			PlayerPrefs.SetInt ("tgemes", PlayerPrefs.GetInt ("tgemes") + 30);
			PlayerPrefs.SetInt ("tcoins", PlayerPrefs.GetInt ("tcoins") - 2500);
		}

	}

	public void gemes50 ()
	{
		if (PlayerPrefs.GetInt ("tcoins") >= 4500) {
			PlayerPrefs.SetInt ("tgemes", PlayerPrefs.GetInt ("tgemes") + 50);
			PlayerPrefs.SetInt ("tcoins", PlayerPrefs.GetInt ("tcoins") - 4500);
		}

	}


	#endregion
	/// <summary>
	/// Opens the gem shop; Backhtohud reverses these panel changes and restores the banner.
	/// </summary>
	public void coinspanel ()
	{
		gemesPanel.SetActive (true);
		hud.SetActive (false);
		quitpanel.SetActive (false);
		AdsManager.Instance.HideBanner ();

	}

	public void Getcoins ()
	{
		AdsManager.Instance.rewardedvideoo ();

	}

	public void Backhtohud ()
	{
		hud.SetActive (true);
		gemesPanel.SetActive (false);

		quitpanel.SetActive (false);
		AdsManager.Instance.ShowBannerAtBottom ();
		AdsManager.Instance.Evnonix_Heyzapp ();
	}

	/// <summary>
	/// Also closes the not-enough-coins panel opened by the mode buttons.
	/// </summary>
	public void Back2main ()
	{
		hud.SetActive (true);
		Mode.SetActive (false);
		AdsManager.Instance.Evnonix_Heyzapp ();
		coinspanel1.SetActive (false);
	}

	public void invoke ()
	{
	}

	public void CQpanel ()
	{
		hud.SetActive (false);
		gemesPanel.SetActive (false);
		quitpanel.SetActive (false);

	}
}
