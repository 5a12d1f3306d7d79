/*
 * Each test drives the game scripts through the Player host: Open writes a fresh prefs file and
 * loads a scene, then typed lines press buttons, keys or let time pass, and the asserts read
 * stored prefs, object states and the stderr log. Player, PlayerPrefs, Time, Input and the level
 * flags are static, so they carry over between tests; tests therefore run one at a time and set
 * what they rely on.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The scripts run through the example host, as the player runs them.
public class ScriptTests
{
	/// <summary>
	/// Collects stderr, where print writes, so ad requests and opened addresses can be matched;
	/// xUnit builds a new instance, and so an empty log, for each test.
	/// </summary>
	readonly StringWriter log = new StringWriter ();

	// A fresh prefs file holding the given key=value lines, then the scene loaded as the host does.
	Mainmenue Open (int scene, string prefs = "")
	{
		// A new temp file per call means earlier tests' saved prefs never leak in; an empty string
		// opens with no keys.
		var file = Path.GetTempFileName ();
		File.WriteAllText (file, prefs);
		PlayerPrefs.Open (file);
		Console.SetError (log);
		Player.Load (scene);
		// Only scene 1 starts with Mainmenue, so for scenes 0 and 2 the `as` cast yields null.
		return Player.scripts [0] as Mainmenue;
	}

	/// <summary>
	/// Absent keys read as 0, the same as a stored 0.
	/// </summary>
	static int Pref (string key) => PlayerPrefs.GetInt (key);

	[Fact]
	public void SplashRestoresTimeAndLoadsTheMenuAfterTwoSeconds ()
	{
		// With timeScale 0 every frame's deltaTime would be 0, so the check after loading shows
		// the splash's Start set it back to 1.
		Time.timeScale = 0;
		Open (0);
		Assert.Equal (1, Time.timeScale);
		// The load runs at the end of the frame that asks for it, so the first second leaves scene
		// 0 and the second reaches scene 1.
		Player.Line ("wait 1");
		Assert.Equal (0, Player.scene);
		Player.Line ("wait 1");
		Assert.Equal (1, Player.scene);
	}

	[Fact]
	public void MenuOpensWithFirstRunBalancesOrKeepsStoredOnes ()
	{
		levelcomp.restarted = true;
		// With no coin or gem keys the menu writes 5000 coins and 20 gems and resets twoplayer
		// from 2 to 0.
		var menu = Open (1, "twoplayer=2");
		Assert.Equal ((5000, 20, 0), (Pref ("tcoins"), Pref ("tgemes"), Pref ("twoplayer")));
		Assert.True (!menu.hud.activeSelf && menu.Mode.activeSelf);
		Assert.False (menu.quitpanel.activeSelf || menu.loading.activeSelf || levelcomp.restarted);
		Assert.Contains ("AdsManager ShowBannerAtBottom", log.ToString ());
		menu = Open (1, "tcoins=7\ntgemes=3");
		Assert.Equal ((7, 3), (Pref ("tcoins"), Pref ("tgemes")));
		Assert.True (menu.hud.activeSelf && !menu.Mode.activeSelf);
	}

	[Fact]
	public void BalancesShowEveryFrame ()
	{
		var menu = Open (1);
		PlayerPrefs.SetInt ("tgemes", 7);
		// An empty line matches no button and only runs one 0.02-second frame, whose Update copies
		// the new balances into the texts.
		Player.Line ("");
		Assert.Equal (("5000", "7"), (menu.tcoins.text, menu.Gemes.text));
	}

	[Fact]
	public void FreeCoinsEveryFifteenMinutes ()
	{
		Open (1);
		// 898 one-second frames pay nothing; the 899th adds 100, and 899 more add the next 100.
		Player.Line ("wait 898");
		Assert.Equal (5000, Pref ("tcoins"));
		Player.Line ("wait 1");
		Assert.Equal (5100, Pref ("tcoins"));
		Player.Line ("wait 899");
		Assert.Equal (5200, Pref ("tcoins"));
	}

	[Fact]
	public void SoundButtonsStoreAndApplyTheChoice ()
	{
		var menu = Open (1);
		Player.Line ("soundonn");
		Assert.Equal (1, Pref ("sound"));
		Assert.True (AudioListener.pause && menu.soundoff.activeSelf && !menu.soundon.activeSelf);
		Player.Line ("soundofff");
		Assert.Equal (0, Pref ("sound"));
		Assert.True (!AudioListener.pause && !menu.soundoff.activeSelf && menu.soundon.activeSelf);
	}

	[Fact]
	public void QuitPromptOpensClosesAndQuits ()
	{
		var menu = Open (1);
		Player.Line ("quit");
		Assert.True (menu.quitpanel.activeSelf && !menu.hud.activeSelf);
		Assert.Contains ("AdsManager ShowUnityAdd", log.ToString ());
		Player.Line ("no");
		Assert.True (!menu.quitpanel.activeSelf && menu.hud.activeSelf);
		Player.Line ("esc");
		Assert.True (menu.quitpanel.activeSelf);
		Player.Line ("esc");
		Assert.False (menu.quitpanel.activeSelf);
		Player.Line ("yes");
		Assert.True (Application.quitting);
	}

	[Fact]
	public void EscapeClosesAnOpenPanelWithoutTheQuitPrompt ()
	{
		var menu = Open (1);
		Player.Line ("play");
		Player.Line ("esc");
		Assert.True (!menu.Mode.activeSelf && menu.hud.activeSelf && !menu.quitpanel.activeSelf);
		Player.Line ("coinspanel");
		Player.Line ("esc");
		Assert.True (!menu.gemesPanel.activeSelf && menu.hud.activeSelf && !menu.quitpanel.activeSelf);
	}

	[Fact]
	public void ModeSelectionChargesCoinsAndStartsTheMatch ()
	{
		var menu = Open (1, "tcoins=999");
		Player.Line ("play");
		Assert.True (menu.Mode.activeSelf && !menu.hud.activeSelf);
		// With 999 coins the four-player mode, which costs 1000, only shows coinspanel1; two
		// players cost 500, so 999 leaves 499.
		Player.Line ("Fourplayer");
		Assert.True (menu.coinspanel1.activeSelf);
		Assert.Equal ((999, 1), (Pref ("tcoins"), Player.scene));
		Player.Line ("cancel");
		Assert.False (menu.coinspanel1.activeSelf);
		Player.Line ("Back2main");
		Assert.True (menu.hud.activeSelf && !menu.Mode.activeSelf);
		Player.Line ("twoplayer");
		Assert.True (menu.loading.activeSelf);
		// The match end then grants its 1000 coins.
		Assert.Equal ((499 + 1000, 1, 2), (Pref ("tcoins"), Pref ("twoplayer"), Player.scene));
		Open (1, "tcoins=1000");
		Player.Line ("Fourplayer");
		Assert.Equal ((0 + 1000, 2, 2), (Pref ("tcoins"), Pref ("twoplayer"), Player.scene));
	}

	[Fact]
	public void GemShopTradesCoinsForGems ()
	{
		// The three packs cost 8500 coins in all for 100 gems; with 0 coins a fourth buy changes
		// neither balance.
		var menu = Open (1, "tcoins=8500\ntgemes=0");
		Player.Line ("coinspanel");
		Assert.True (menu.gemesPanel.activeSelf && !menu.hud.activeSelf);
		Player.Line ("gemes50");
		Player.Line ("gemes20");
		Player.Line ("gemes30");
		Assert.Equal ((0, 100), (Pref ("tcoins"), Pref ("tgemes")));
		Player.Line ("gemes20");
		Assert.Equal ((0, 100), (Pref ("tcoins"), Pref ("tgemes")));
		Player.Line ("Getcoins");
		Assert.Contains ("AdsManager rewardedvideoo", log.ToString ());
		Player.Line ("Backhtohud");
		Assert.True (menu.hud.activeSelf && !menu.gemesPanel.activeSelf);
		Player.Line ("quit");
		Player.Line ("CQpanel");
		Assert.False (menu.hud.activeSelf || menu.gemesPanel.activeSelf || menu.quitpanel.activeSelf);
	}

	[Fact]
	public void OtherMenuButtons ()
	{
		var menu = Open (1);
		Player.Line ("rateus");
		Assert.Contains ("OpenURL https://", log.ToString ());
		Player.Line ("play");
		Player.Line ("back");
		Assert.True (menu.hud.activeSelf);
		// Player parses the 2 as the int argument of levelselection.
		Player.Line ("levelselection 2");
		Assert.True (menu.loading.activeSelf);
		Assert.Equal (2, Player.scene);
	}

	[Fact]
	public void MatchEndGrantsCoinsAndLeadsBackToTheMenuOrSplash ()
	{
		// Loading scene 2 runs the end panel's Start, which adds 1000: 10 becomes 1010.
		Open (2, "tcoins=10");
		Assert.Equal (1010, Pref ("tcoins"));
		Player.Line ("restart");
		Assert.True (((Mainmenue)Player.scripts [0]).Mode.activeSelf);
		Player.Line ("levelselection 2");
		Assert.Equal (2010, Pref ("tcoins"));
		Player.Line ("home");
		Assert.Equal (0, Player.scene);
	}

	[Fact]
	public void InterstitialShowsOncePerRequest ()
	{
		// Two frames show that the stored flag is cleared after one interstitial, so the second
		// frame requests none.
		Open (1, "adds=1");
		Player.Line ("");
		Player.Line ("");
		Assert.Equal (0, Pref ("adds"));
		Assert.Single (log.ToString ().Split ('\n'), line => line.Contains ("AdsManager Evnonix_AdmobInterstitial"));
	}
}
