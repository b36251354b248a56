/*
 * Drives the menu scene, scene 0, through its buttons: panel switching, continuing a saved game,
 * language, options, purchases, quitting and the on-screen GUI buttons. Results are read from
 * panel visibility, label text and colour, PlayerPrefs keys and the log. A purchase succeeds only
 * after AndroidInAppPurchaseManager.instance.SetPaid marks its product, so each test marks it
 * before the tap that should pass.
 */
using UnityEngine;
using Xunit;

/// <summary>The menu scene's buttons, as the start taps them.</summary>
public class MenuTests : GameTest
{
	[Fact]
	public void ButtonsSwitchPanelsAndHiddenOnesCannotBeTapped()
	{
		Load(0);
		Assert.True(Shown("MainPanel"));
		// UICamera.Tap reports false for buttons whose panels are not shown, so these cannot be
		// reached from the main panel.
		Assert.False(UICamera.Tap("NewGameButton"));
		Assert.False(UICamera.Tap("LanguageButton"));
		Tap("OptionsButton");
		Assert.False(Shown("MainPanel"));
		Assert.True(Shown("OptionsPanel"));
		Assert.True(Heard(SoundPlayer.SoundType.Click));
		Tap("BackButton");
		Assert.True(Shown("MainPanel"));
		Assert.False(Shown("OptionsPanel"));
		Tap("PurchaseButton");
		Assert.True(Shown("PurchasePanel"));
		Tap("BackButton");
		Assert.False(Shown("PurchasePanel"));
		Tap("PlayButton");
		Assert.True(Shown("StartContinuePanel"));
		Assert.False(Shown("MainPanel"));
	}

	/// <summary>
	/// Opens the play panel, taps Continue and waits 5 s, long enough for a scene load to finish.
	/// </summary>
	static void Continue()
	{
		Load(0);
		Tap("PlayButton");
		Tap("ContinueButton");
		Engine.Wait(5);
	}

	[Fact]
	public void ContinueGoesPastTheLastClearedLevelButNeverPastTheDemo()
	{
		Continue();
		// With nothing cleared, Continue stays on the menu without a loading panel.
		Assert.Equal(0, Application.loadedLevel);
		Assert.Null(GameObject.Find("LoadingPanel"));

		PlayerPrefs.SetInt("ClearedLevels", 3);
		Continue();
		// With 3 cleared the demo stops at scene 3 rather than going on to 4.
		Assert.Equal(3, Application.loadedLevel);

		PlayerPrefs.SetInt("ClearedLevels", 4);
		PlayerPrefs.SetInt("fullversion", 1);
		Continue();
		// With 4 cleared and the full version bought, Continue goes one past, to scene 5.
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void LanguageButtonRetextsTheMenuAndMovesItsAnchors()
	{
		Load(0);
		Tap("OptionsButton");
		Tap("LanguageButton");
		Assert.Equal("Russian", PlayerPrefs.GetString("Language"));
		Assert.Equal("RUS", Text("LanguageButton"));
		Assert.Equal("Настройки", Text("OptionsLabel"));
		Assert.Equal("Играть", Text("PlayButton"));
		// The play button's anchor offset shifts from -0.13 to -0.1 with the language; a second
		// tap restores it.
		Assert.Equal(-0.1f, GameObject.Find("PlayButton").GetComponent<UIAnchor>().relativeOffset.x);

		// Reloading keeps the stored language.
		Load(0);
		Assert.Equal("Назад", Text("BackButton"));
		// One frame is needed before the immortal switch sits level with its button, within 0.01.
		Engine.Step();
		Assert.InRange(GameObject.Find("ImmortalSwitchButton").transform.position.y - GameObject.Find("ImmortalButton").transform.position.y, -0.01f, 0.01f);
		Tap("OptionsButton");
		Tap("LanguageButton");
		Assert.Equal("ENG", Text("LanguageButton"));
		Assert.Equal("Options", Text("OptionsLabel"));
		Assert.Equal(-0.13f, GameObject.Find("PlayButton").GetComponent<UIAnchor>().relativeOffset.x);
	}

	[Fact]
	public void OptionsFlipTheirPreferencesAndRecordsAndWebSiteReachTheirStandIns()
	{
		Load(0);
		Tap("OptionsButton");
		Tap("SoundButton");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal("Interface/Options/ButtonOFF", GameObject.Find("SoundButton").GetComponentInChildren<UITexture>().mainTexture.name);
		Assert.False(Heard(SoundPlayer.SoundType.Music));
		Tap("SoundButton");
		Assert.Equal("Interface/Options/ButtonON", GameObject.Find("SoundButton").GetComponentInChildren<UITexture>().mainTexture.name);
		Assert.True(Heard(SoundPlayer.SoundType.Music));
		Tap("QualityButton");
		// Quality stores 1 and logs SetQualityLevel with 5.
		Assert.Equal(1, PlayerPrefs.GetInt("Quality"));
		Assert.Contains("SetQualityLevel 5", log.ToString());
		Tap("WebSiteButton");
		Assert.Contains("OpenURL YOUR_WEB_SITE_URL", log.ToString());

		Tap("BackButton");
		Tap("RecordsButton");
		// The first records tap connects and the second opens the leaderboard.
		Assert.Contains("Play Games: connect", log.ToString());
		Tap("RecordsButton");
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID", log.ToString());
	}

	[Fact]
	public void PurchasesStayUnpaidUntilTheTestMarksThemPaid()
	{
		Load(0);
		Tap("PurchaseButton");
		Tap("BombTimeButton");
		Tap("ImmortalSwitchButton");
		Tap("FullVersionButton");
		Engine.Step();
		// Unpaid, the bomb pack logs nothing, the full version logs a not-paid purchase, and
		// neither key is created.
		Assert.DoesNotContain("purchase bombtime", log.ToString());
		Assert.Contains("purchase fullversion not paid", log.ToString());
		Assert.False(PlayerPrefs.HasKey("fullversion"));
		Assert.False(PlayerPrefs.HasKey("immortal_enabled"));

		AndroidInAppPurchaseManager.instance.SetPaid("fullversion", true);
		Tap("FullVersionButton");
		Engine.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("fullversion"));
		Assert.Equal(Color.white, GameObject.Find("BombTimeButton").GetComponentInChildren<UILabel>().color);
		Assert.Equal(Color.green, GameObject.Find("FullVersionButton").GetComponentInChildren<UILabel>().color);

		AndroidInAppPurchaseManager.instance.SetPaid("immortal", true);
		Tap("ImmortalButton");
		Engine.Step();
		// Buying immortality also switches it on; the switch then stores 0 and shows the OFF
		// texture.
		Assert.Equal(1, PlayerPrefs.GetInt("immortal"));
		Assert.Equal(1, PlayerPrefs.GetInt("immortal_enabled"));
		Tap("ImmortalSwitchButton");
		Assert.Equal(0, PlayerPrefs.GetInt("immortal_enabled"));
		Assert.Equal("Interface/Options/ButtonOFF", GameObject.Find("ImmortalSwitchButton").GetComponentInChildren<UITexture>().mainTexture.name);
	}

	[Fact]
	public void BombTimePackIsConsumedIntoTheCarriedSupplies()
	{
		Load(0);
		PlayerPrefs.SetInt("totalbombs", 5);
		PlayerPrefs.SetInt("totalsuperbombs", 0);
		PlayerPrefs.SetInt("totaltime", 10);
		AndroidInAppPurchaseManager.instance.SetPaid("bombtime", true);
		GameBillingManagerExample.purchase(GameBillingManagerExample.BOMB_TIME);
		// The pack adds 30 bombs, 15 super bombs and 300 s: 5 to 35, 0 to 15, 10 to 310, and is
		// then consumed.
		Assert.Equal(35, PlayerPrefs.GetInt("totalbombs"));
		Assert.Equal(15, PlayerPrefs.GetInt("totalsuperbombs"));
		Assert.Equal(310, PlayerPrefs.GetInt("totaltime"));
		Assert.False(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("bombtime"));

		Load(2);
		// Level 2 shows 50 bombs and 430 s, 15 bombs and 120 s above the carried totals.
		Assert.Equal(50, Gameplay.ui.bomb_counter.GetValue());
		Assert.Equal(430, (int)Gameplay.ui.timer.GetLevelTime());
	}

	[Fact]
	public void ExitQuitsWithThePreferencesSaved()
	{
		string file = System.IO.Path.GetTempFileName();
		// The second Reset onto the same temporary file reads back Score 700, so the preferences
		// were written when Exit quit.
		Engine.Reset(file);
		Scenes.Register();
		Load(0);
		PlayerPrefs.SetInt("Score", 700);
		Tap("ExitButton");
		Assert.True(Engine.quit);
		Engine.Reset(file);
		System.IO.File.Delete(file);
		Assert.Equal(700, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void OnScreenButtonsReachImmersiveModeAndToast()
	{
		Load(0);
		// PressGui is true only for a label drawn on screen; both real buttons log their action.
		Assert.True(Engine.PressGui("Enable Immersive Mode"));
		Assert.True(Engine.PressGui("Show Toast Notification"));
		Assert.False(Engine.PressGui("Nothing"));
		Assert.Contains("Immersive mode enabled", log.ToString());
		Assert.Contains("Toast: Hello Toast", log.ToString());
	}
}
