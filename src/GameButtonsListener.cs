/*
 * Dispatches UI button clicks by the string in buttonName, which must match one of the switch
 * cases, and also polls gamepad and Escape input. Pause and resume change the alpha of the panels
 * named GamePanel and PausePanel, pause or resume all sound and set Time.timeScale to 0 or 1.
 * Restart reloads the current scene; exit and next level load a scene through a Preloader loading
 * panel. The bomb button tells single taps from double taps with a short delayed coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameButtonsListener : MonoBehaviour {
    public string buttonName;
	
    private AnimationHelper animation_helper;
    private GamePlay gameplay;
    private Preloader preloader;

    /// <summary>
    /// isButtonAvailable blocks a second coroutine while one is pending; isDoubleClick and
    /// lastClick carry the tap timing between clicks.
    /// </summary>
    private bool isButtonAvailable = true;
    private bool isDoubleClick;
    private float lastClick;

	private void Start () {
		gameplay = GameObject.Find("MAIN").GetComponent<GamePlay>();
		preloader = new Preloader(this);
        animation_helper = new AnimationHelper();
	}

    private void OnClick(){
        if(buttonName != "BombButton")
            gameplay.sound_player.Play(SoundPlayer.SoundType.Click);

        switch(buttonName){
            case "BombButton":
                BombButtonEvent();
                break;
            case "CameraButton":
                CameraButtonEvent();
                break;
            case "ResumeButton":
                ResumeButtonEvent();
                break;
            case "RestartButton":
                RestartButtonEvent();
                break;
            case "ExitButton":
                ExitButtonEvent();
                break;
            case "NextLevelButton":
                NextLevelButtonEvent();
                break;
            // NewGameButton reuses the next-level path, which wraps to scene 1 after the last
            // scene.
            case "NewGameButton":
                NextLevelButtonEvent();
                break;
            case "PauseButton":
                PauseButtonEvent();
                break;
            case "UnlockButton":
                UnlockButtonEvent();
                break;
        }
    }

    private void UnlockButtonEvent(){
        GameBillingManagerExample.purchase("fullversion");
    }
 
    private void BombButtonEvent(){
        if(gameplay.ui.bomb_counter.GetValue() > 0 || gameplay.ui.superbomb_counter.GetValue() > 0){
            // Example: a tap at 5.00 s starts the 0.2 s coroutine. A second tap at 5.15 s gives
            // 5.00 + 0.2 >= 5.15, so isDoubleClick becomes true and the coroutine places a super
            // bomb at 5.20 s. A lone tap leaves it false, and a simple bomb is placed.
            if(lastClick + 0.2f >= Time.time)
                isDoubleClick = true;
            else
                isDoubleClick = false;

            if(isButtonAvailable)
                StartCoroutine(ShowBombAfterSeconds(0.2f));

            lastClick = Time.time;

            isButtonAvailable = false;
        }
    }
    IEnumerator ShowBombAfterSeconds(float afterSeconds){
        // WaitForSeconds runs on scaled time, so the wait does not finish while Time.timeScale is
        // 0.
        yield return new WaitForSeconds (afterSeconds);

        if(!isDoubleClick)
            gameplay.player.GetComponent<BombMaker>().ShowBomb(gameplay, Bomb.BombType.SimpleBomb);       
        else
            gameplay.player.GetComponent<BombMaker>().ShowBomb(gameplay, Bomb.BombType.SuperBomb);

        isButtonAvailable = true;
    }
    private void Update(){
        // Gamepad and Escape input are read only by the PauseButton instance, so a press fires
        // once rather than once for every button that has this component.
        if(Input.GetKeyDown("joystick button 0") && buttonName == "PauseButton")
            gameplay.player.GetComponent<BombMaker>().ShowBomb(gameplay, Bomb.BombType.SimpleBomb);
        if(Input.GetKeyDown("joystick button 3") && buttonName == "PauseButton")
            gameplay.player.GetComponent<BombMaker>().ShowBomb(gameplay, Bomb.BombType.SuperBomb);
        if(Input.GetKeyDown(KeyCode.Escape) && !gameplay.isLose && !gameplay.isWin && buttonName == "PauseButton")
            PauseButtonEvent();
    }
    private void PauseButtonEvent(){
        if(gameplay.isPaused){
            Time.timeScale = 1f;
            GameObject.Find("PausePanel").GetComponent<UIPanel>().alpha = 0f;
            GameObject.Find("GamePanel").GetComponent<UIPanel>().alpha = 1f;
            gameplay.isPaused = false;
            gameplay.sound_player.ResumeAll();
        }else{
            GameObject.Find("GamePanel").GetComponent<UIPanel>().alpha = 0f;
            GameObject.Find("PausePanel").GetComponent<UIPanel>().alpha = 1f;

            gameplay.isPaused = true;
            gameplay.sound_player.PauseAll();
            Time.timeScale = 0f;
        }
    }
    private void CameraButtonEvent(){
        GameObject camera1 = getCameraObject("Camera1");
        GameObject camera2 = getCameraObject("Camera2");
        UILabel cameraLabel = GameObject.Find("CameraLabel").GetComponent<UILabel>();

        if(Camera.main.name.Equals("Camera1")){
            camera1.SetActive(false);
            camera2.SetActive(true);
            cameraLabel.text = "2";
        }else{
            camera1.SetActive(true);
            camera2.SetActive(false);
            cameraLabel.text = "1";
        }
    }
    private GameObject getCameraObject(string name){
        // Resources.FindObjectsOfTypeAll also returns inactive objects, which GameObject.Find
        // skips, and the camera being switched on is inactive at that point. Returns the first
        // object with a matching name, or null.
        Object[] objs = Resources.FindObjectsOfTypeAll(typeof(GameObject)); 
        
        for ( int i = 0; i < objs.Length; i++ ) 
            if(objs[i].name.Equals(name))
                return (GameObject) objs[i]; 
            
        return null;
    }
    private void ResumeButtonEvent(){
        if(gameplay.isPaused){
            GameObject.Find("PausePanel").GetComponent<UIPanel>().alpha = 0f;
            GameObject.Find("GamePanel").GetComponent<UIPanel>().alpha = 1f;
            gameplay.isPaused = false;
            Time.timeScale = 1f;
            gameplay.sound_player.ResumeAll();
        }
    }
    private void RestartButtonEvent(){
        // Time.timeScale is global and survives a scene load, so a restart from the pause panel
        // would otherwise start frozen.
        if(Time.timeScale == 0)
            Time.timeScale = 1f;
	
        Destroy(GameObject.Find("Loom"));//release threads
        Loom.initialized = false;
		Application.LoadLevel(Application.loadedLevel);
    }
    private void ExitButtonEvent(){
        if(Time.timeScale == 0)
            Time.timeScale = 1f;

        // Nothing happens when no panel is reported active; otherwise the active panel is replaced
        // by a loading panel and scene index 0 is loaded.
        if(animation_helper.getActivePanelName() != null){
            preloader = new Preloader(this);
            preloader.CreateLoadingPanel(string.Empty, "LoadingPanel", animation_helper.getPanelAnimation(), GameObject.Find("Anchor").transform);
            animation_helper.ReplacePanel(animation_helper.getActivePanelName(), "LoadingPanel");
            preloader.StartLoadLevel(0);
        }
    }
    private void NextLevelButtonEvent(){
        int level;

        // The last scene index is levelCount-1, so play wraps to scene 1 after it; index 0 is the
        // scene Exit loads. Example: with 27 scenes, the next scene after 25 is 26, and after 26
        // it is 1.
        if(Application.loadedLevel < Application.levelCount-1)
            level = Application.loadedLevel +1;
        else
            level = 1;

        preloader = new Preloader(this);
        preloader.CreateLoadingPanel(Translation.getInstance().Get("LevelLabel") + " " + NGUIHelper.getLevelName(level), 
                "LoadingPanel", animation_helper.getPanelAnimation(), GameObject.Find("Anchor").transform);
        animation_helper.ReplacePanel("WinPanel", "LoadingPanel");
        preloader.StartLoadLevel(level);
    }
}
