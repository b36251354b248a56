using UnityEngine;

/// <summary>
/// One instance sits on each menu button, and buttonName picks the action, so it must match the
/// GameObject names created in MainMenu.
/// </summary>
public class MenuButtonsListener : MonoBehaviour {
	public string buttonName;

	private const string WEB_SITE_URL = "YOUR_WEB_SITE_URL";
	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	/// <summary>
	/// The demo's last level, as GameUI's demo-complete panel has it.
	/// </summary>
	private const int DEMO_LAST_LEVEL = 3;

	private AnimationHelper animation_helper;
	private MainMenu main_menu;
	private Preloader preloader;

	private void Start () {
		main_menu = GameObject.Find("MAIN").GetComponent<MainMenu>();
		animation_helper = new AnimationHelper();
	}

	private void OnClick(){
		main_menu.sound_player.Play(SoundPlayer.SoundType.Click);

		switch(buttonName){
			case "PlayButton":
				animation_helper.ReplacePanel("MainPanel", "StartContinuePanel");
				break;
			case "OptionsButton":
				animation_helper.ReplacePanel("MainPanel", "OptionsPanel");
				break;
			case "PurchaseButton":
				animation_helper.ReplacePanel("MainPanel", "PurchasePanel");
				break;
			case "BackButton":
				animation_helper.ReplacePanel(animation_helper.getActivePanelName(), "MainPanel");
				break;
			case "ExitButton":
				Application.Quit();
				break;
			case "NewGameButton":
				LoadLevel(1);
				break;
			case "ContinueButton":
				ContinueButtonEvent();
				break;
			case "RecordsButton":
				RecordsButtonEvent();
				break;
			case "LanguageButton":
				LanguageButtonEvent();
				break;
			case "SoundButton":
				SwitchPreference("Sound");
				main_menu.sound_player.UpdateVolume();
				break;
			case "QualityButton":
				// On is the engine's highest quality level, 5, and off its lowest, 0.
				QualitySettings.SetQualityLevel(SwitchPreference("Quality") == 1 ? 5 : 0);
				break;
			case "WebSiteButton":
				Application.OpenURL(WEB_SITE_URL);
				break;
			case "FullVersionButton":
				if(!isFullVersion())
					GameBillingManagerExample.purchase(GameBillingManagerExample.FULL_GAME);
				break;
			case "BombTimeButton":
				if(isFullVersion())
					GameBillingManagerExample.purchase(GameBillingManagerExample.BOMB_TIME);
				break;
			case "ImmortalButton":
				if(isFullVersion())
					GameBillingManagerExample.purchase(GameBillingManagerExample.IMMORTALITY);
				break;
			case "ImmortalSwitchButton":
				if(PlayerPrefs.GetInt(GameBillingManagerExample.IMMORTALITY, 0) == 1)
					SwitchPreference("immortal_enabled");
				break;
		}
	}

	private bool isFullVersion(){
		return PlayerPrefs.GetInt(GameBillingManagerExample.FULL_GAME, 0) == 1;
	}

	/// <summary>
	/// The level after the last cleared one, wrapping to level 1 past the last scene; the demo never
	/// goes past its last level. Nothing happens before a level is cleared.
	/// </summary>
	private void ContinueButtonEvent(){
		int cleared = PlayerPrefs.GetInt("ClearedLevels", 0);
		if(cleared <= 0)
			return;

		int level = cleared < Application.levelCount-1 ? cleared+1 : 1;
		if(!isFullVersion() && level > DEMO_LAST_LEVEL)
			level = DEMO_LAST_LEVEL;
		LoadLevel(level);
	}

	/// <summary>
	/// The loading panel replaces the start panel while the level loads.
	/// </summary>
	private void LoadLevel(int level){
		preloader = new Preloader(this);
		preloader.CreateLoadingPanel(Translation.getInstance().Get("LevelLabel") + " " + NGUIHelper.getLevelName(level),
				"LoadingPanel", animation_helper.getPanelAnimation(), GameObject.Find("Anchor").transform);
		animation_helper.ReplacePanel("StartContinuePanel", "LoadingPanel");
		preloader.StartLoadLevel(level);
	}

	/// <summary>
	/// The leaderboard once Play Games is connected; until then the tap asks it to connect.
	/// </summary>
	private void RecordsButtonEvent(){
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			Singletone<GooglePlayManager>.instance.showLeaderBoardById(LEADERBOARD_ID);
		else
			GooglePlayConnection.connect();
	}

	private void LanguageButtonEvent(){
		string language = Translation.getInstance().getCurrentLanguage() == "English" ? "Russian" : "English";
		PlayerPrefs.SetString("Language", language);
		Translation.getInstance().Retranslate();
		main_menu.FixButtonAnchors(language);
	}

	/// <summary>
	/// Flips the preference between 1 and 0 and shows it on this button's ON/OFF texture.
	/// </summary>
	private int SwitchPreference(string key){
		int value = PlayerPrefs.GetInt(key, 0) == 1 ? 0 : 1;
		PlayerPrefs.SetInt(key, value);
		GetComponentInChildren<UITexture>().mainTexture = Resources.Load(value == 1 ? "Interface/Options/ButtonON" : "Interface/Options/ButtonOFF") as Texture;
		return value;
	}
}
