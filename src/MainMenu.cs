/*
 * Builds the whole main-menu UI in code when the scene starts: Awake initialises billing once,
 * seeds default preferences, creates the NGUI root, camera and a centre anchor, then builds four
 * panels (main, options, purchase, start/continue) under that anchor. Only the main panel is
 * passed true to AddPanel; the other three are passed false. Every widget gets a fixed GameObject
 * name, and Update and FixButtonAnchors later look widgets up by those names with GameObject.Find,
 * so the names act as shared keys. Purchase state lives in PlayerPrefs; InitObjects caches it in
 * two flags, and Update polls PlayerPrefs every frame to restyle the purchase buttons once a
 * purchase is recorded.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	#region View elements
	private UIFont font;
	private GameObject root, ui_camera;
	/// <summary>
	/// orange is the pressed tint of usable buttons and the colour of panel titles; gray is used
	/// for both text and pressed tint on buttons that should look unavailable, in the purchase and
	/// start/continue panels.
	/// </summary>
	private Color32 orange = new Color32(255,180,0,255);
	private Color32 gray = new Color32(180,180,180,255);
	private GameObject anchor;
	#endregion
	
	#region Helpers
	private NGUIHelper gui;
	public AnimationHelper animation_helper;
	public SoundPlayer sound_player;
	private GameObject translator;
	/// <summary>
	/// Starts true unless the "fullversion" pref is exactly 1; Update uses it as a one-way latch so
	/// the full-version restyling runs a single time.
	/// </summary>
	private bool isDemo;
	/// <summary>
	/// Same latch pattern for the "immortal" pref: once true, Update stops checking it.
	/// </summary>
	private bool isImmortalPurchased;
	#endregion
	
	private void Awake()
	{
		// Billing setup is skipped when the static isInited flag is already set, so running Awake
		// again in the same session does not initialise it twice.
		if(!GameBillingManagerExample.isInited){
			GameBillingManagerExample.init();
			GameBillingManagerExample.UpdateStoreData();
		}
		
		// The order matters: prefs must exist before the panels read Sound and Quality,
		// InitObjects must set gui, anchor, font and isDemo before any panel is built, and
		// FixButtonAnchors must run last because it finds widgets created by all four panel
		// methods.
		InitPlayerPrefs();
		InitObjects();
		CreateMainPanel();
		CreateOptionsPanel();
		CreatePurchasePanel();
		CreateStartContinuePanel();
		FixButtonAnchors (PlayerPrefs.GetString ("Language"));
	}	
	
	private void InitPlayerPrefs()
	{
		// Only the "Sound" key marks a first run. If Sound exists but Quality or Language does
		// not, those keys are not seeded: GetInt then returns 0 and GetString returns an empty
		// string, which FixButtonAnchors treats like any non-Russian language.
		if (!PlayerPrefs.HasKey("Sound")) {
		    PlayerPrefs.SetInt ("Sound", 1);
			PlayerPrefs.SetInt("Quality", 1);
			PlayerPrefs.SetString ("Language", "English");
			PlayerPrefs.Save ();
		}
	}
	
	private void InitObjects()
	{
		// The helper gets this MonoBehaviour, and every later Add call depends on the root, camera
		// and anchor created next, each parented to the previous one's transform.
		gui = new NGUIHelper (this);
		root = new GameObject ("UIRoot");
		gui.AddRootObject (root);
		
		ui_camera = new GameObject ("Camera");
		gui.AddCamera (ui_camera, root.transform);
		anchor = new GameObject ("Anchor");
		gui.AddAnchor(anchor, UIAnchor.Side.Center, 0, 0, ui_camera.transform);
		
		// The font comes from a prefab instantiated out of Resources. Its UIFont component is
		// reused by every label and text button below.
		GameObject font_container = Instantiate(Resources.Load("Interface/FontContainer", typeof(GameObject))) as GameObject;
		font = font_container.GetComponent("UIFont") as UIFont;
		translator = new GameObject("Translator");
		translator.AddComponent<Translation>();
		animation_helper = new AnimationHelper();
		
		sound_player = new SoundPlayer(this);
		// Sounds are set up here so every panel built afterwards can use the same player.
		sound_player.InitSounds(false);
		
		// Any value other than exactly 1, including a missing key (default 0), counts as demo.
		isDemo = (PlayerPrefs.GetInt("fullversion", 0) == 1)? false : true;
        isImmortalPurchased = (PlayerPrefs.GetInt("immortal", 0) == 1)? true : false;
	}
	
	/// <summary>
	/// Builds the panel that AddPanel receives with true. Its background is the only sprite given
	/// true for the sprite flag, as happens with each panel's background.
	/// </summary>
	private void CreateMainPanel()
	{
		GameObject main_panel = new GameObject ("MainPanel");
		gui.AddPanel (main_panel, animation_helper.getPanelAnimation(), true, anchor.transform);
		
		GameObject bg = new GameObject ("Background");
		Texture bg_bg = Resources.Load ("Interface/Main/bg") as Texture;
		gui.AddSprite (bg, bg_bg, true, main_panel.transform);
		
		GameObject name = new GameObject("Name");
		Texture name_bg = Resources.Load("Interface/Main/Name") as Texture;
		gui.AddSprite(name, name_bg, false, main_panel.transform);
		gui.AddAnchor(name, UIAnchor.Side.TopLeft, 0.38f, -0.24f);
		name.transform.localScale = new Vector3(1.05f, 1.05f, 1f);
		
		GameObject logo = new GameObject ("Logo");
		Texture logo_bg = Resources.Load("Interface/Main/Exploder") as Texture;
		gui.AddSprite(logo, logo_bg, false, main_panel.transform);
		gui.AddAnchor(logo, UIAnchor.Side.Left, 0.3f, -0.1f);
		logo.transform.localScale = new Vector3(1.05f, 1.05f, 1f);
		
		GameObject play = new GameObject ("PlayButton");
		gui.AddTextButton (play, "Start", font, UILabel.Effect.Outline, 3, Color.white, orange, gui.fontSizeToVector(16), main_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (play, UIAnchor.Side.Right, -0.13f, -0.03f);
		
		GameObject options_button = new GameObject("OptionsButton");
		gui.AddTextButton(options_button, "Options", font, UILabel.Effect.Outline, 3, Color.white, orange, gui.fontSizeToVector(16), main_panel.transform, NGUIHelper.ButtonType.MenuButton);
		// Options, Purchase and Exit all pass play as the extra AddAnchor argument, with vertical
		// offsets in equal steps of 1.3 (-1.3, -2.6, -3.9). The x offsets here match the English
		// branch of FixButtonAnchors.
		gui.AddAnchor(options_button, UIAnchor.Side.Right, -0.65f, -1.3f, play);
		
		GameObject purchase_button = new GameObject("PurchaseButton");
		gui.AddTextButton(purchase_button, "Purchase", font, UILabel.Effect.Outline, 3, Color.white, orange, gui.fontSizeToVector(16), main_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (purchase_button, UIAnchor.Side.Right, -0.76f, -2.6f, play);
		
		GameObject exit_button = new GameObject("ExitButton");
		gui.AddTextButton(exit_button, "Exit", font, UILabel.Effect.Outline, 3, Color.white, orange, gui.fontSizeToVector (16), main_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (exit_button, UIAnchor.Side.Right, -0.35f, -3.9f, play);
		
		GameObject records_button = new GameObject("RecordsButton");
		Texture records_button_bg = Resources.Load("Interface/Main/Podium") as Texture;
		gui.AddImageButton (records_button, records_button_bg, main_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (records_button, UIAnchor.Side.BottomLeft, 0.07f, 0.115f);
		// The podium image is the only main-panel button without a text label, and it is scaled
		// down to 0.58 on all three axes.
		records_button.transform.localScale = new Vector3(0.58f, 0.58f, 0.58f);
	}
	
	private void CreateOptionsPanel()
	{
		GameObject options_panel = new GameObject ("OptionsPanel");
		gui.AddPanel (options_panel, animation_helper.getPanelAnimation(), false, anchor.transform);
		
		
		GameObject bg = new GameObject ("Background");
		Texture bg_bg = Resources.Load("Interface/Options/bg") as Texture;
		gui.AddSprite(bg, bg_bg, true, options_panel.transform);
		
		GameObject options = new GameObject("OptionsLabel");
		// The object's own name, "OptionsLabel", is passed as the label's string argument.
		gui.AddLabel (options, "Options", font, UILabel.Effect.Outline, 3, orange, gui.fontSizeToVector(19), options.name, options_panel.transform);
		gui.AddAnchor (options, UIAnchor.Side.TopLeft, 0.23f, -0.11f);
		options.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		
		GameObject logo = new GameObject("Logo");
		Texture logo_bg = Resources.Load ("Interface/Options/Exploder1") as Texture;
		gui.AddSprite(logo, logo_bg, false, options_panel.transform);
		gui.AddAnchor(logo, UIAnchor.Side.Left, 0.24f, -0.04f);
		
		GameObject name = new GameObject("Name");
		Texture name_bg = Resources.Load ("Interface/Options/Name") as Texture;
		gui.AddSprite(name, name_bg, false, options_panel.transform);
		gui.AddAnchor(name, UIAnchor.Side.BottomLeft, 0.32f, 0.14f);
		name.transform.localScale = new Vector3(1.05f, 1.05f, 1f);
		
		GameObject LanguageButton = new GameObject("LanguageButton");
		gui.AddTextButton (LanguageButton, "ENG", font, UILabel.Effect.Outline, 3, orange, orange, gui.fontSizeToVector(16), options_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (LanguageButton, UIAnchor.Side.Right, -0.1f, 0.21f);
		
		GameObject LanguageLabel = new GameObject("LanguageLabel");
		gui.AddLabel (LanguageLabel, "Language:", font, UILabel.Effect.Outline, 3, Color.white, gui.fontSizeToVector(14), "LanguageLabel", options_panel.transform);
		gui.AddAnchor (LanguageLabel, UIAnchor.Side.Right, -0.31f, 0.21f);
		
		
		GameObject SoundButton = new GameObject("SoundButton");
		// Only a stored value of exactly 1 shows the ON image; anything else, including a missing
		// key, shows OFF.
		Texture sound_col = (PlayerPrefs.GetInt("Sound") == 1) ? Resources.Load("Interface/Options/ButtonON") as Texture : Resources.Load("Interface/Options/ButtonOFF") as Texture;
		gui.AddImageButton (SoundButton, sound_col, options_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (SoundButton, UIAnchor.Side.Right, -0.08f, 0.09f);
		
		GameObject SoundLabel = new GameObject("SoundLabel");
		gui.AddLabel (SoundLabel, "Sound", font, UILabel.Effect.Outline, 3, Color.white, gui.fontSizeToVector(14), "SoundLabel", options_panel.transform);
		// Sound and Quality labels pass LanguageLabel as their extra anchor argument, the same way
		// the main-panel buttons pass play, with offsets -1.5 and -2.9.
		gui.AddAnchor (SoundLabel, UIAnchor.Side.Right, -0.23f, -1.5f, LanguageLabel);
		
		GameObject QualityButton = new GameObject("QualityButton");
		Texture quality_col = (PlayerPrefs.GetInt("Quality") == 1) ? Resources.Load("Interface/Options/ButtonON") as Texture : Resources.Load("Interface/Options/ButtonOFF") as Texture;
		gui.AddImageButton (QualityButton, quality_col, options_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (QualityButton, UIAnchor.Side.Right, -0.08f, -0.015f);
		GameObject QualityLabel = new GameObject("QualityLabel");
		gui.AddLabel (QualityLabel, "Quality", font, UILabel.Effect.Outline, 3, Color.white, gui.fontSizeToVector(14), QualityLabel.name, options_panel.transform);
		gui.AddAnchor (QualityLabel, UIAnchor.Side.Right, -0.32f, -2.9f, LanguageLabel);
		
		GameObject WebSiteButton = new GameObject("WebSiteButton");
		gui.AddTextButton(WebSiteButton, "Web Site", font, UILabel.Effect.Outline, 3, Color.white, orange, gui.fontSizeToVector(14), options_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (WebSiteButton, UIAnchor.Side.Right, -1.54f, -2.3f, SoundButton);
		
		
		// The text button and the arrow image below are both named "BackButton", and the purchase
		// panel creates the same pair, so four objects share that name when looked up.
		GameObject BackTextButton = new GameObject("BackButton");
		gui.AddTextButton(BackTextButton, "Back", font, UILabel.Effect.Outline, 3, Color.white, orange, gui.fontSizeToVector(16), options_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (BackTextButton, UIAnchor.Side.BottomRight, -0.19f, 0.12f);
		
		GameObject BackImageButton = new GameObject("BackButton");
		Texture back_button_bg = Resources.Load("Interface/Options/strelka") as Texture;
		gui.AddImageButton (BackImageButton, back_button_bg, options_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (BackImageButton, UIAnchor.Side.BottomRight, -0.08f, 0.11f);
	}
	
	private void CreatePurchasePanel()
	{
		GameObject purchase_panel = new GameObject("PurchasePanel");
		gui.AddPanel (purchase_panel, animation_helper.getPanelAnimation(), false, anchor.transform);
		
		GameObject bg = new GameObject ("Background");
		// The purchase panel reuses the options background, name texture and title placement
		// (0.23, -0.11 at 0.8 scale).
		Texture bg_bg = Resources.Load ("Interface/Options/bg") as Texture;
		gui.AddSprite(bg, bg_bg, true, purchase_panel.transform);
		
		GameObject purchase = new GameObject("PurchaseLabel");
		gui.AddLabel (purchase, "Purchase", font, UILabel.Effect.Outline, 3, orange, gui.fontSizeToVector(19), purchase.name, purchase_panel.transform);
		gui.AddAnchor (purchase, UIAnchor.Side.TopLeft, 0.23f, -0.11f);
		purchase.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		
		GameObject logo = new GameObject("Logo");
		Texture logo_bg = Resources.Load ("Interface/Options/purchase") as Texture;
		gui.AddSprite(logo, logo_bg, false, purchase_panel.transform);
		gui.AddAnchor(logo, UIAnchor.Side.Left, 0.25f, -0.02f);
		
		GameObject name = new GameObject("Name");
		Texture name_bg = Resources.Load ("Interface/Options/Name") as Texture;
		gui.AddSprite(name, name_bg, false, purchase_panel.transform);
		gui.AddAnchor(name, UIAnchor.Side.BottomLeft, 0.32f, 0.14f);
		name.transform.localScale = new Vector3(1.05f, 1.05f, 1f);
		
		GameObject full_version_button = new GameObject("FullVersionButton");
		// The colours depend on isDemo. For example, with isDemo true, Full Version gets white
		// text and an orange pressed tint, while both packs get gray for both. With isDemo false
		// the roles are swapped.
		gui.AddTextButton (full_version_button, "Full Version", font, UILabel.Effect.Outline, 3, (isDemo) ? Color.white : gray, (isDemo) ? orange : gray, gui.fontSizeToVector(14), purchase_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (full_version_button, UIAnchor.Side.Right, -0.23f, 0.15f);
		
		GameObject bomb_time_button = new GameObject("BombTimeButton");
		gui.AddTextButton (bomb_time_button, "Bombs + Time Pack", font, UILabel.Effect.Outline, 3, (isDemo) ? gray : Color.white, (isDemo) ? gray : orange, gui.fontSizeToVector(14), purchase_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (bomb_time_button, UIAnchor.Side.Right, -0.72f, -1.7f, full_version_button);
		
		GameObject immortal_button = new GameObject("ImmortalButton");
		gui.AddTextButton (immortal_button, "Immortal Pack", font, UILabel.Effect.Outline, 3, (isDemo) ? gray : Color.white, (isDemo) ? gray : orange, gui.fontSizeToVector(14), purchase_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (immortal_button, UIAnchor.Side.Right, -0.84f, -3.4f, full_version_button);
		
		GameObject immortal_switch_button = new GameObject ("ImmortalSwitchButton");
		// The switch's starting image comes from "immortal_enabled", while Update reacts to the
		// separate "immortal" key.
		Texture immortal_col = (PlayerPrefs.GetInt ("immortal_enabled", 0) == 1) ? Resources.Load ("Interface/Options/ButtonON") as Texture : Resources.Load ("Interface/Options/ButtonOFF") as Texture;
		gui.AddImageButton (immortal_switch_button, immortal_col, purchase_panel.transform, NGUIHelper.ButtonType.MenuButton);
		// This is the only positive x offset in the panel; it places the switch relative to
		// immortal_button.
		gui.AddAnchor (immortal_switch_button, UIAnchor.Side.Right, 0.145f, 0.02f, immortal_button);
		
		GameObject BackTextButton = new GameObject("BackButton");
		gui.AddTextButton(BackTextButton, "Back", font, UILabel.Effect.Outline, 3, Color.white, orange, gui.fontSizeToVector(16), purchase_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (BackTextButton, UIAnchor.Side.BottomRight, -0.19f, 0.12f);
		
		GameObject BackImageButton = new GameObject("BackButton");
		Texture back_button_bg = Resources.Load("Interface/Options/strelka") as Texture;
		gui.AddImageButton (BackImageButton, back_button_bg, purchase_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor (BackImageButton, UIAnchor.Side.BottomRight, -0.08f, 0.11f);
	}
	
	/// <summary>
	/// Polls PlayerPrefs every frame so a purchase recorded while the menu is open shows up without
	/// rebuilding it. Each latch is set before restyling, so the Find calls run at most once per
	/// flag.
	/// </summary>
	void Update() {
		if(isDemo) {
			// Example: the menu opens with fullversion 0 (isDemo true). When fullversion becomes
			// 1, the next frame clears isDemo and restyles the three buttons. Later frames skip
			// this block.
			if(PlayerPrefs.GetInt("fullversion", 0) == 1) {
				isDemo = false;
				GameObject bomb = GameObject.Find("BombTimeButton");
				GameObject immortal = GameObject.Find("ImmortalButton");
				GameObject full = GameObject.Find("FullVersionButton");
				// The text colour is on a UILabel in the button's children, while the pressed tint
				// is on the UIButton of the button object itself, so both are set to keep idle and
				// pressed looks consistent.
				bomb.GetComponentInChildren<UILabel>().color = Color.white;
				bomb.GetComponent<UIButton>().pressed = orange;
				immortal.GetComponentInChildren<UILabel>().color = Color.white;
				immortal.GetComponent<UIButton>().pressed = orange;
				// Full Version turns green for both text and tint, not white and orange, which
				// sets it apart from the now-usable packs.
				full.GetComponentInChildren<UILabel>().color = Color.green;
				full.GetComponent<UIButton>().pressed = Color.green;
			}
		}
		if(!isImmortalPurchased) {
			if(PlayerPrefs.GetInt("immortal", 0) == 1) {
				isImmortalPurchased = true;
				GameObject immortal_switch = GameObject.Find("ImmortalSwitchButton");
				// Only the switch image is swapped to ON; the "immortal_enabled" pref is not
				// written here.
				immortal_switch.GetComponentInChildren<UITexture>().mainTexture = Resources.Load("Interface/Options/ButtonON") as Texture;
			}
		}
	}	
	
	/// <summary>
	/// This panel is passed false to AddPanel, like the options and purchase panels, and Update
	/// never restyles it.
	/// </summary>
	private void CreateStartContinuePanel()
	{
		GameObject start_continue_panel = new GameObject("StartContinuePanel");
		gui.AddPanel(start_continue_panel, animation_helper.getPanelAnimation(), false, anchor.transform);
		
		GameObject bg = new GameObject("Background");
		Texture bg_bg = Resources.Load("Interface/StartContinue/bg") as Texture;
		gui.AddSprite(bg, bg_bg, true, start_continue_panel.transform);
		
		GameObject bomb = new GameObject("BombImage");
		Texture bomb_bg = Resources.Load("Interface/StartContinue/Bomb") as Texture;
		gui.AddSprite(bomb, bomb_bg, false, start_continue_panel.transform);
		gui.AddAnchor(bomb, UIAnchor.Side.Center, 0.018f, 0f);
		
		GameObject new_game_button = new GameObject("NewGameButton");
		gui.AddTextButton(new_game_button, "New Game", font, UILabel.Effect.Outline, 3, Color.white, orange, gui.fontSizeToVector(17), start_continue_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor(new_game_button, UIAnchor.Side.Center, 0f, 0.18f);
		
		GameObject continue_button = new GameObject("ContinueButton");
		// Continue is styled as usable only when "ClearedLevels" is above 0. For example, 3 gives
		// white/orange, while 0 or a missing key gives gray/gray. The value is read once, when the
		// panel is built.
		gui.AddTextButton(continue_button, "Continue", font, UILabel.Effect.Outline, 3, (PlayerPrefs.GetInt("ClearedLevels", 0) > 0) ? Color.white : gray, (PlayerPrefs.GetInt("ClearedLevels", 0) > 0) ? orange : gray, gui.fontSizeToVector(17), start_continue_panel.transform, NGUIHelper.ButtonType.MenuButton);
		gui.AddAnchor(continue_button, UIAnchor.Side.Center, 0f, -0.18f);
	}
	
	/// <summary>
	/// Awake calls this with the stored language. Only the exact string "Russian" selects the
	/// alternate offsets; any other value, including an empty string, uses the second branch.
	/// </summary>
	public void FixButtonAnchors(string language)
	{
		if (language == "Russian") {
			// Russian x offsets differ from the creation-time ones, for example -1.16 instead of
			// -0.65 for Options and -1.15 instead of -1.54 for Web Site.
			gui.SetAnchor (GameObject.Find ("PlayButton"), -0.1f, 1);
			gui.SetAnchor (GameObject.Find ("OptionsButton"), -1.16f, 1);
			gui.SetAnchor (GameObject.Find ("PurchaseButton"), -0.93f, 1);
			gui.SetAnchor (GameObject.Find ("ExitButton"), -0.68f, -1);
			gui.SetAnchor (GameObject.Find ("LanguageLabel"), -0.23f, 0.27f);
			gui.SetAnchor (GameObject.Find ("SoundLabel"), -0.2f, -1.24f);
			gui.SetAnchor (GameObject.Find ("QualityLabel"), -0.52f, -2.5f);
			gui.SetAnchor (GameObject.Find ("WebSiteButton"), -1.15f, -2.3f);
			gui.SetAnchor (GameObject.Find ("FullVersionButton"), -0.22f, 0.2f);
			gui.SetAnchor (GameObject.Find ("BombTimeButton"), -0.655f, -2f);
			gui.SetAnchor (GameObject.Find ("ImmortalButton"), -0.81f, -4f);
			gui.SetAnchor (GameObject.Find ("ImmortalSwitchButton"), 0.19f, 0.02f);
		}
		else {
			// This branch repeats the x offsets given at creation, so running it after a switch
			// away from Russian restores the original horizontal layout. The second value for each
			// widget is the same in both branches.
			gui.SetAnchor (GameObject.Find ("PlayButton"), -0.13f, 1);
			gui.SetAnchor (GameObject.Find ("OptionsButton"), -0.65f, 1);
			gui.SetAnchor (GameObject.Find ("PurchaseButton"), -0.76f, 1);
			gui.SetAnchor (GameObject.Find ("ExitButton"), -0.35f, -1);
			gui.SetAnchor (GameObject.Find ("LanguageLabel"), -0.31f, 0.27f);
			gui.SetAnchor (GameObject.Find ("SoundLabel"), -0.23f, -1.24f);
			gui.SetAnchor (GameObject.Find ("QualityLabel"), -0.32f, -2.5f);
			gui.SetAnchor (GameObject.Find ("WebSiteButton"), -1.54f, -2.3f);
			gui.SetAnchor (GameObject.Find ("FullVersionButton"), -0.23f, 0.2f);
			gui.SetAnchor (GameObject.Find ("BombTimeButton"), -0.72f, -2f);
			gui.SetAnchor (GameObject.Find ("ImmortalButton"), -0.84f, -4f);
			gui.SetAnchor (GameObject.Find ("ImmortalSwitchButton"), 0.145f, 0.02f);
		}
	}
}
