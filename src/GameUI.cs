/*
 * Builds the whole in-game interface in Awake. It first sets up a font, the UI root, a camera and
 * an Anchor object, then hangs a game, pause, win and lose panel under that anchor, and finally
 * moves the hierarchy to the GUI layer. The counters, the level timer and the floating score label
 * are kept in public fields that other components read and write during play. Other code looks up
 * several created objects by name, such as GamePanel, PausePanel, CameraLabel and Anchor. Button
 * object names also serve as the command names the click listener switches on, so renaming any of
 * these changes behaviour.
 */
using UnityEngine;

public class GameUI : MonoBehaviour {
	private NGUIHelper gui;
    private AnimationHelper animation_helper;
	private UIFont font;
    private GameObject anchor;

    /// <summary>
    /// Scene index whose win panel offers a new game instead of the next level.
    /// </summary>
    private int last_level = 25;

	/// <summary>
	/// These are filled in CreateGamePanel, so they are null until this Awake has run; other
	/// components should read them from Start onward.
	/// </summary>
	public GameCounter score_counter, bomb_counter, superbomb_counter, enemy_counter;
	public LevelTimer timer;
    public GameObject show_score;

    /// <summary>
    /// True while the full-version preference is not 1; Update polls the preference and rebuilds
    /// the demo win panel once it changes.
    /// </summary>
    private bool isDemo = false;

    private void Awake(){
		// InitRootObjects must run first because every Create method uses the font, the gui helper
		// and the anchor that it sets up.
		InitRootObjects();

		CreateGamePanel();
		CreatePausePanel();
		CreateWinPanel();
		CreateLosePanel();

        // Runs after all panels are built, so they already sit under this object when the layer is
        // applied.
        gui.ChangeGUILayer(gameObject, LayerMask.NameToLayer("GUI"));
	}
    private void InitRootObjects(){
        // The font comes from the UIFont component of an instantiated FontContainer prefab, and
        // every label built here uses it.
        font = (Instantiate(Resources.Load("Interface/FontContainer", typeof(GameObject))) as GameObject).GetComponent("UIFont") as UIFont;
        gui = new NGUIHelper(this);
        animation_helper = new AnimationHelper();

        //Добавление переводчика
        GameObject translator = new GameObject("Translator");
        translator.AddComponent<Translation>();

        gui.AddRootObject(gameObject);

        GameObject ui_camera = new GameObject("Camera");
        gui.AddCamera(ui_camera, gameObject.transform, true);

        anchor = new GameObject("Anchor");
        // The anchor is created against this UI camera's transform, and all four panels are
        // parented to the anchor.
        gui.AddAnchor(anchor, UIAnchor.Side.Center, 0, 0, ui_camera.transform);


        // Any stored value other than 1, including a missing key, counts as the demo.
        isDemo = PlayerPrefs.GetInt("fullversion", 0) == 1 ? false : true;
    }
    private void CreateGamePanel(){
        GameObject game_panel = new GameObject("GamePanel");
        gui.AddPanel(game_panel, animation_helper.getPanelAnimation(), true, anchor.transform);


        GameObject virtual_controller = new GameObject("VirtualController");
        Texture gamepad_background = Resources.Load("Interface/GameInterface/NaviPad001") as Texture;
        Texture gamepad_top = Resources.Load("Interface/GameInterface/NaviPad002") as Texture;
        Texture gamepad_bottom = Resources.Load("Interface/GameInterface/NaviPad003") as Texture;
        Texture gamepad_cross = Resources.Load("Interface/GameInterface/NaviPad004") as Texture;
        
        gui.addVirtualJoystick(virtual_controller, gamepad_background, gamepad_top, gamepad_bottom, gamepad_cross, game_panel.transform);


		GameObject bomb_button = new GameObject("BombButton");  
		Texture bomb_button_texture = Resources.Load("Interface/GameInterface/ButtonBomb001") as Texture; 
        // The object name BombButton is what GameButtonsListener matches to place bombs, including
        // the double-tap super bomb.
        gui.AddImageButton(bomb_button, bomb_button_texture, game_panel.transform, NGUIHelper.ButtonType.GameButton);  
        gui.AddAnchor(bomb_button, UIAnchor.Side.BottomRight, -0.15f,0.2f);


            GameObject bomb_button_label = new GameObject("CounterLabel");
            gui.AddLabel(bomb_button_label, "", font, UILabel.Effect.Outline, 3, new Color32(255, 180, 0, 255), gui.fontSizeToVector(13), bomb_button.transform);   
            gui.AddAnchor(bomb_button_label, UIAnchor.Side.BottomRight, -0.15f,0.21f);

		GameObject white_line = new GameObject("WhiteLine");
        Texture white_line_texture = Resources.Load("Interface/GameInterface/PoloskaVerx") as Texture;
        gui.AddSprite(white_line, white_line_texture, false, game_panel.transform);
        gui.AddAnchor(white_line, UIAnchor.Side.Top, 0, -0.08f);   
        gui.addStretch(white_line, UIStretch.Style.Horizontal, -2);  


		GameObject score_counter_label = new GameObject("ScoreCounter");
        score_counter_label.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

        gui.AddLabel(score_counter_label, "", font, UILabel.Effect.Outline, 3, Color.white, gui.fontSizeToVector(11), game_panel.transform);   
        gui.AddAnchor(score_counter_label, UIAnchor.Side.TopLeft, 0.05f,-0.05f);   
        // Counter components go on the label objects, because GameCounter reads the UILabel on its
        // own object in Awake.
        score_counter = score_counter_label.AddComponent("GameCounter") as GameCounter;

		GameObject bomb_counter_label = new GameObject("BombCounter");     
        gui.AddLabel(bomb_counter_label, "", font, UILabel.Effect.Outline, 3, Color.white, gui.fontSizeToVector(11), game_panel.transform);   
        gui.AddAnchor(bomb_counter_label, UIAnchor.Side.TopLeft, 0.16f,-0.05f);   

		Texture bomb_counter_texture = Resources.Load("Interface/GameInterface/Boomb001") as Texture;
		GameObject bomb_counter_image = new GameObject("BombCounterImage");
        gui.AddSprite(bomb_counter_image, bomb_counter_texture, false, game_panel.transform);
        gui.AddAnchor(bomb_counter_image, UIAnchor.Side.TopLeft, 0.215f,-0.05f);   

        bomb_counter = bomb_counter_label.AddComponent("GameCounter") as GameCounter;

		GameObject superbomb_counter_label = new GameObject("SuperBombCounter");     
        gui.AddLabel(superbomb_counter_label, "", font, UILabel.Effect.Outline, 3, Color.white, gui.fontSizeToVector(11), game_panel.transform);   
        gui.AddAnchor(superbomb_counter_label, UIAnchor.Side.TopLeft, 0.3f,-0.05f);   

		Texture superbomb_counter_texture = Resources.Load("Interface/GameInterface/Boomb002") as Texture;
		GameObject superbomb_counter_image = new GameObject("SuperBombCounterImage");
        gui.AddSprite(superbomb_counter_image, superbomb_counter_texture, false, game_panel.transform);
        gui.AddAnchor(superbomb_counter_image, UIAnchor.Side.TopLeft, 0.355f,-0.05f);  

        superbomb_counter = superbomb_counter_label.AddComponent("GameCounter") as GameCounter;

        GameObject pause_button = new GameObject("PauseButton");     
        gui.AddTextButton(pause_button, "", font, UILabel.Effect.Outline, 3, new Color32(255, 180, 0, 255), new Color32(255, 180, 0, 255), gui.fontSizeToVector(17),  game_panel.transform, NGUIHelper.ButtonType.GameButton);
        gui.AddAnchor(pause_button, UIAnchor.Side.Top, 0f,-0.04f);   
        gui.ChangeCollider(pause_button, new Vector3(134.5f, 81.6f, 0), new Vector3(0, 7.629f, -4.616f));
        // The pause button has no text of its own; LevelTimer is added to its label, so the
        // countdown is drawn on the pause button itself.
        timer = pause_button.GetComponentInChildren<UILabel>().gameObject.AddComponent<LevelTimer>();

		GameObject camera_button = new GameObject("CameraButton");
		Texture camera_button_texture = Resources.Load("Interface/GameInterface/Camera001") as Texture;
        gui.AddImageButton(camera_button, camera_button_texture, game_panel.transform, NGUIHelper.ButtonType.GameButton);
        gui.AddAnchor(camera_button, UIAnchor.Side.TopRight, -0.34f,-0.053f);

        GameObject camera_button_label = new GameObject("CameraLabel");
        // Starts showing 1; CameraButtonEvent finds this label by the name CameraLabel and
        // rewrites it to 1 or 2 after each switch.
        gui.AddLabel(camera_button_label, "1", font, UILabel.Effect.Outline, 3, Color.white, gui.fontSizeToVector(11), game_panel.transform);   
        gui.AddAnchor(camera_button_label, UIAnchor.Side.TopRight, -0.295f,-0.05f);   


        GameObject enemy_counter_label = new GameObject("EnemyCounter");     
        gui.AddLabel(enemy_counter_label, "", font, UILabel.Effect.Outline, 3, Color.white, gui.fontSizeToVector(11), game_panel.transform);   
        gui.AddAnchor(enemy_counter_label, UIAnchor.Side.TopRight, -0.2f,-0.05f);   

        Texture enemy_image;
        // The enemy icon changes texture when the immortal preference is 1, the same preference
        // that keeps explosions from killing the player.
        if(PlayerPrefs.GetInt("immortal_enabled", 0) == 1)
            enemy_image = Resources.Load("Interface/GameInterface/Vrag1") as Texture;
        else
            enemy_image = Resources.Load("Interface/GameInterface/Vrag") as Texture;
		
        GameObject enemy_counter_image = new GameObject("EnemyCounterImage");
        gui.AddSprite(enemy_counter_image, enemy_image, false, game_panel.transform);
        gui.AddAnchor(enemy_counter_image, UIAnchor.Side.TopRight, -0.155f,-0.055f);   
        enemy_counter_image.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

        enemy_counter = enemy_counter_label.AddComponent("GameCounter") as GameCounter;


        GameObject level_label = new GameObject("LevelLabel");     
        // Shows the name for the currently loaded scene index, using the same helper the loading
        // panel uses for its title.
        gui.AddLabel(level_label, NGUIHelper.getLevelName(Application.loadedLevel), font, 
                UILabel.Effect.Outline, 3, Color.white, gui.fontSizeToVector(11), game_panel.transform);   
        gui.AddAnchor(level_label, UIAnchor.Side.TopRight, -0.05f,-0.05f);   


        // Kept public so that Explosion can set its text to the points gained and play its
        // show_score animation.
        show_score = new GameObject("ShowScore"); 
        gui.AddLabel(show_score, "", font, UILabel.Effect.Outline, 3, new Color32(255, 180, 0, 255), gui.fontSizeToVector(20), game_panel.transform); 
        gui.AddAnchor(show_score, UIAnchor.Side.Center, 0f, 0f);
    }
    private void CreatePausePanel(){
        GameObject pause_panel = new GameObject("PausePanel");
        // PausePanel and GamePanel are shown and hidden by changing their UIPanel alpha from the
        // button listener, not by activating them.
        gui.AddPanel(pause_panel, animation_helper.getPanelAnimation(), false, anchor.transform);
		
        GameObject pause_label = new GameObject("PauseLabel");   
        gui.AddLabel(pause_label, "Pause", font, UILabel.Effect.Outline, 3, new Color32(255, 180, 0, 255), gui.fontSizeToVector(20), pause_label.name, pause_panel.transform);   
        gui.AddAnchor(pause_label, UIAnchor.Side.Center, 0f, 0.13f);
        
        
        GameObject resume_button = new GameObject("ResumeButton");  
        // Resume acts only while the game is paused; Restart and Exit first reset Time.timeScale
        // to 1 if it is 0.
        gui.AddTextButton(resume_button, "Resume", font, UILabel.Effect.Outline, 3, Color.white, new Color32(255, 180, 0, 255), gui.fontSizeToVector(14),  pause_panel.transform, NGUIHelper.ButtonType.GameButton);
        gui.AddAnchor(resume_button, UIAnchor.Side.Center, 0f, 0);


        GameObject restart_button = new GameObject("RestartButton");  
        gui.AddTextButton(restart_button, "Restart", font, UILabel.Effect.Outline, 3, Color.white, new Color32(255, 180, 0, 255), gui.fontSizeToVector(14),  pause_panel.transform, NGUIHelper.ButtonType.GameButton);
        gui.AddAnchor(restart_button, UIAnchor.Side.Center, 0f, -0.1f);


        GameObject exit_button = new GameObject("ExitButton");  
        gui.AddTextButton(exit_button, "Exit", font, UILabel.Effect.Outline, 3, Color.white, new Color32(255, 180, 0, 255), gui.fontSizeToVector(14),  pause_panel.transform, NGUIHelper.ButtonType.GameButton);
        gui.AddAnchor(exit_button, UIAnchor.Side.Center, 0f, -0.2f);
    }
    private void CreateWinPanel(){
        GameObject win_panel = new GameObject("WinPanel");
        gui.AddPanel(win_panel, animation_helper.getPanelAnimation(), false, anchor.transform);

        GameObject smile = new GameObject("LuckySmile");
        Texture smile_texture = Resources.Load("Interface/GameInterface/YouWin") as Texture;
        gui.AddSprite(smile, smile_texture, false, win_panel.transform);
        gui.AddAnchor(smile, UIAnchor.Side.Center, 0f, 0.2f);
        // A depth of -1 puts the picture behind the title and buttons.
        smile.GetComponent<UIWidget>().depth = -1;


        string you_win_title, you_win_name, button_name, button_label;
        // The win panel is chosen once, at creation, from the current scene index. The last level
        // gets a new-game button, scene 3 in the demo gets an unlock button, and every other case
        // gets a next-level button. The label and button names set here are what Update searches
        // for when the demo is unlocked.
        if(Application.loadedLevel == last_level){
            you_win_title = "Game Completed";
            you_win_name = "CompleteGameLabel";
            button_name = "NewGameButton";
            button_label = "New Game";
        }else if(Application.loadedLevel == 3){
            // A missing fullversion key reads as 0 and counts as the demo here.
            if(PlayerPrefs.GetInt("fullversion", 0) == 0){
                you_win_title = "Demo Version Complete";
                you_win_name = "DemoCompleteLabel";
                button_name = "UnlockButton";
                button_label = "Unlock all levels";
            }else{
                you_win_title = "You Win";
                you_win_name = "YouWinLabel";
                button_name = "NextLevelButton";
                button_label = "Next Level";
            }
        }else{
            you_win_title = "You Win";
            you_win_name = "YouWinLabel";
            button_name = "NextLevelButton";
            button_label = "Next Level";
        }


        GameObject you_win_label = new GameObject(you_win_name);   
        gui.AddLabel(you_win_label, you_win_title, font, UILabel.Effect.Outline, 3, new Color32(255, 180, 0, 255), gui.fontSizeToVector(20), you_win_label.name, win_panel.transform);      
        gui.AddAnchor(you_win_label, UIAnchor.Side.Center, 0f, 0.07f);


        // The object name decides which action the click listener runs, so NewGameButton,
        // UnlockButton and NextLevelButton behave differently despite sharing this code.
        GameObject next_level_button = new GameObject(button_name);  
        gui.AddTextButton(next_level_button, button_label, font, UILabel.Effect.Outline, 
                          3, Color.white, new Color32(255, 180, 0, 255), gui.fontSizeToVector(14),  win_panel.transform, NGUIHelper.ButtonType.GameButton);
        gui.AddAnchor(next_level_button, UIAnchor.Side.Center, 0f, -0.06f);


        GameObject exit_button = new GameObject("ExitButton");  
        // ExitButton returns to scene 0 through a loading panel.
        gui.AddTextButton(exit_button, "Exit", font, UILabel.Effect.Outline, 3, Color.white, new Color32(255, 180, 0, 255), gui.fontSizeToVector(14),  win_panel.transform, NGUIHelper.ButtonType.GameButton);
        gui.AddAnchor(exit_button, UIAnchor.Side.Center, 0f, -0.178f);
    }
    private void Update(){
        // Runs once per unlock. After the purchase stores fullversion as 1, the demo label and
        // unlock button are renamed and relabeled in place. The listener's buttonName is updated
        // too, so the next click goes to the next level instead of the purchase.
        if(isDemo && PlayerPrefs.GetInt("fullversion", 0) == 1){
            isDemo = false;

            GameObject demo = GameObject.Find("DemoCompleteLabel");
            GameObject unlock_button = GameObject.Find("UnlockButton");

            demo.name = "YouWinLabel";
            unlock_button.name = "NextLevelButton";
            unlock_button.GetComponent<GameButtonsListener>().buttonName = unlock_button.name;

            // Any language other than English gets the Russian texts.
            if(Translation.getInstance().getCurrentLanguage() == "English"){
                demo.GetComponent<UILabel>().text = "You Win";
                unlock_button.GetComponentInChildren<UILabel>().text = "Next Level";
            }else{
                demo.GetComponent<UILabel>().text = "Вы выиграли!";
                unlock_button.GetComponentInChildren<UILabel>().text = "След. уровень";
            }
        }
    }
    private void CreateLosePanel(){
        GameObject lose_panel = new GameObject("LosePanel");
        gui.AddPanel(lose_panel, animation_helper.getPanelAnimation(), false, anchor.transform);

        GameObject sad_smile = new GameObject("SadSmile");
        Texture sad_smile_texture = Resources.Load("Interface/GameInterface/YouLost") as Texture;
        gui.AddSprite(sad_smile, sad_smile_texture, false, lose_panel.transform);
        gui.AddAnchor(sad_smile, UIAnchor.Side.Center, 0f, 0.2f);


        GameObject you_lose_label = new GameObject("YouLoseLabel");   
        gui.AddLabel(you_lose_label, "You Lose", font, UILabel.Effect.Outline, 3, Color.red, gui.fontSizeToVector(20), you_lose_label.name, lose_panel.transform);      
        gui.AddAnchor(you_lose_label, UIAnchor.Side.Center, 0f, 0.07f);


        // This button carries the name RestartButton, so Play Again reloads the current scene
        // through the same path as the pause menu's Restart.
        GameObject restart_button = new GameObject("RestartButton");  
        gui.AddTextButton(restart_button, "Play Again", font, UILabel.Effect.Outline, 3, Color.white, new Color32(255, 180, 0, 255), gui.fontSizeToVector(14),  lose_panel.transform, NGUIHelper.ButtonType.GameButton);
        gui.AddAnchor(restart_button, UIAnchor.Side.Center, 0f, -0.06f);


        GameObject exit_button = new GameObject("ExitButton");
        gui.AddTextButton(exit_button, "Exit", font, UILabel.Effect.Outline, 3, Color.white, new Color32(255, 180, 0, 255), gui.fontSizeToVector(14),  lose_panel.transform, NGUIHelper.ButtonType.GameButton);
        gui.AddAnchor(exit_button, UIAnchor.Side.Center, 0f, -0.178f);
    }
}
