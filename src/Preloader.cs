/*
 * Builds an NGUI loading screen under a given parent and then animates it while a level loads in
 * the background. CreateLoadingPanel must run before StartLoadLevel, because the coroutine reads
 * the thumb, filled_line and line_width that it sets. The MonoBehaviour passed to the constructor
 * is handed to NGUIHelper and also runs the coroutine. Progress shows as a filled line widening
 * from zero to the empty line's width, while a thumb's relative offset slides along the line.
 */
using UnityEngine;
using System.Collections;

public class Preloader  {

    UIFont font;
    MonoBehaviour behaviour;

    GameObject thumb;
    GameObject filled_line;
    int line_width;
    /// <summary>
    /// Starting horizontal relative offset of the thumb; the load loop adds progress to it.
    /// </summary>
    float offset = 0.015f;

    public Preloader(MonoBehaviour mb) {
        behaviour = mb;
    }

    public void CreateLoadingPanel(string level_name, string panel_name, AnimationClip anim, Transform parent) {
        
        font = GameObject.FindGameObjectWithTag("Font").GetComponent<UIFont>();

        NGUIHelper gui = new NGUIHelper(behaviour);
        GameObject panel = new GameObject(panel_name);
        gui.AddPanel(panel, anim, false, parent);


        // Background sprite.
        GameObject background = new GameObject("Background");
        Texture background_texture = Resources.Load("Interface/Loading/bg") as Texture;
        gui.AddSprite(background, background_texture, true, panel.transform);

        // Level text.
        GameObject level_label = new GameObject("LevelLabel");
        gui.AddLabel(level_label, level_name, font, UILabel.Effect.Outline, 3, Color.white, gui.fontSizeToVector(16), panel.transform);
        gui.AddAnchor(level_label, UIAnchor.Side.Center, 0f, 0.12f, null);

        // Loading text.
        GameObject loading_label = new GameObject("LoadingLabel");
        gui.AddLabel(loading_label, "Loading", font, UILabel.Effect.Outline, 3, new Color32(255, 180, 0, 255), gui.fontSizeToVector(13), loading_label.name, panel.transform);

        // Container for progress line.
        GameObject progress_line = new GameObject("ProgressLine");
        Texture progress_line_texture = Resources.Load("Interface/Loading/line001") as Texture;
        gui.AddSprite(progress_line, progress_line_texture, false, panel.transform);

        line_width = progress_line.GetComponent< UITexture >().width;
        float anchor_point = Screen.width / 2f / Screen.width - line_width / 2f / Screen.width;
        
        Debug.Log(Screen.width);
        Debug.Log(line_width);
        Debug.Log(anchor_point);
        
        // Anchor to screen center.
        gui.AddAnchor(progress_line, UIAnchor.Side.Center, 0, -0.11f, null);
        
        // Texture line for progress..
        filled_line = new GameObject("FilledProgressLine");
        Texture filled_line_texture = Resources.Load("Interface/Loading/line002") as Texture;
        gui.AddSprite(filled_line, filled_line_texture, false, panel.transform);

        // The container set below makes this left anchor relative to the empty progress line, not
        // the screen.
        gui.AddAnchor(filled_line, UIAnchor.Side.Left, 0f, 0f, null);// Anchor to ProgressLine.

        filled_line.GetComponent< UITexture >().pivot = UIWidget.Pivot.Left;
        filled_line.GetComponent< UIAnchor >().container = progress_line;
        // The bar starts empty and LoadNewLevel widens it.
        filled_line.GetComponent< UITexture >().width = 0;

        // Add thumb that will slide along the line.
        thumb = new GameObject("BombThumb");
        gui.ChangeGUILayer(panel, LayerMask.NameToLayer("GUI"));
        Texture thumb_texture = Resources.Load("Interface/Loading/Check") as Texture;
        gui.AddSprite(thumb, thumb_texture, false, panel.transform);
        gui.AddAnchor(thumb, UIAnchor.Side.Left, offset, 0.4f, null);
        thumb.GetComponent<UIAnchor>().container = progress_line;
    }

    public void StartLoadLevel(int level) {
        behaviour.StartCoroutine(LoadNewLevel(level));
    }

    IEnumerator LoadNewLevel(int level) {
        yield return new WaitForSeconds(2f); 

        AsyncOperation async = Application.LoadLevelAsync(level);
        // With activation held back, Unity stops progress at 0.9 and isDone stays false, so the
        // loop ends on the thumb test instead.
        async.allowSceneActivation = false;

        // The loop exits once offset plus progress reaches 0.8, i.e. progress of at least 0.785.
        while (!async.isDone && thumb.GetComponent<UIAnchor>().relativeOffset.x < 0.8f) {
            float progress = async.progress;
            // The fill tracks load progress, e.g. 0.5 of a 400-pixel line gives 200.
            filled_line.GetComponent< UITexture >().width = (int)(progress * line_width);
            thumb.GetComponent<UIAnchor>().relativeOffset = new Vector2(offset + progress, 0.4f);
            yield return null;
        }

        // Snaps the bar and thumb to full, since progress never reaches 1 here.
        filled_line.GetComponent< UITexture >().width = line_width;
        thumb.GetComponent<UIAnchor>().relativeOffset = new Vector2(1f, 0.4f);

        // Holds the full bar for a second before the new scene replaces this one.
        yield return new WaitForSeconds(1f);
        async.allowSceneActivation = true;
   }
}
