using UnityEngine;
using System.Collections;

public class Preloader  {

    UIFont font;
    MonoBehaviour behaviour;

    GameObject thumb;
    GameObject filled_line;
    int line_width;
    float offset = 0.015f;

    public Preloader(MonoBehaviour mb) {
        behaviour = mb;
    }

    public void CreateLoadingPanel(string level_name, string panel_name, AnimationClip anim, Transform parent) {
        
        // This needs an object tagged "Font" that has a UIFont component, or it throws.
        font = GameObject.FindGameObjectWithTag("Font").GetComponent<UIFont>();

        NGUIHelper nc = new NGUIHelper(behaviour);
        GameObject panel = new GameObject(panel_name);
        nc.AddPanel(panel, anim, false, parent);


        // Background sprite.
        GameObject gb = new GameObject("Background");
        Texture gb_sp = Resources.Load("Interface/Loading/bg") as Texture;
        nc.AddSprite(gb, gb_sp, true, panel.transform);

        // Level text.
        GameObject ln = new GameObject("LevelLabel");
        nc.AddLabel(ln, level_name, font, UILabel.Effect.Outline, 3, Color.white, nc.fontSizeToVector(16), panel.transform);
        nc.AddAnchor(ln, UIAnchor.Side.Center, 0f, 0.12f, null);

        // Loading text.
        GameObject ln2 = new GameObject("LoadingLabel");
        nc.AddLabel(ln2, "Loading", font, UILabel.Effect.Outline, 3, new Color32(255, 180, 0, 255), nc.fontSizeToVector(13), ln2.name, panel.transform);

        // Container for progress line.
        GameObject pbar = new GameObject("ProgressLine");
        Texture pb_sp = Resources.Load("Interface/Loading/line001") as Texture;
        nc.AddSprite(pbar, pb_sp, false, panel.transform);

        line_width = pbar.GetComponent< UITexture >().width;
        float anchor_point = Screen.width / 2f / Screen.width - line_width / 2f / Screen.width;
        
        Debug.Log(Screen.width);
        Debug.Log(line_width);
        Debug.Log(anchor_point);
        
        // Anchor to screen center.
        nc.AddAnchor(pbar, UIAnchor.Side.Center, 0, -0.11f, null);
        
        // Texture line for progress..
        filled_line = new GameObject("FilledProgressLine");
        Texture ls_sp = Resources.Load("Interface/Loading/line002") as Texture;
        nc.AddSprite(filled_line, ls_sp, false, panel.transform);

        nc.AddAnchor(filled_line, UIAnchor.Side.Left, 0f, 0f, null);// Anchor to ProgressLine.

        // A left pivot makes the width grow rightward from the ProgressLine's left edge.
        filled_line.GetComponent< UITexture >().pivot = UIWidget.Pivot.Left;
        filled_line.GetComponent< UIAnchor >().container = pbar;
        filled_line.GetComponent< UITexture >().width = 0;

        // Add thumb that will slide along the line.
        thumb = new GameObject("BombThumb");
        nc.ChangeGUILayer(panel, LayerMask.NameToLayer("GUI"));
        Texture tb_sp = Resources.Load("Interface/Loading/Check") as Texture;
        nc.AddSprite(thumb, tb_sp, false, panel.transform);
        nc.AddAnchor(thumb, UIAnchor.Side.Left, offset, 0.4f, null);
        thumb.GetComponent<UIAnchor>().container = pbar;
    }

    public void StartLoadLevel(int level) {
        // The coroutine runs on the behaviour passed in, so it stops if that object is disabled or
        // destroyed.
        behaviour.StartCoroutine(LoadNewLevel(level));
    }

    IEnumerator LoadNewLevel(int level) {
        yield return new WaitForSeconds(2f); 

        AsyncOperation async = Application.LoadLevelAsync(level);
        // With activation held back, Unity stops progress at 0.9 and isDone stays false.
        async.allowSceneActivation = false;

        // The thumb check is the real exit. With an offset of 0.015, the loop ends once progress
        // passes 0.785.
        while (!async.isDone && thumb.GetComponent<UIAnchor>().relativeOffset.x < 0.8f) {
            float progress = async.progress;
            // For example, progress 0.5 with line_width 400 gives a width of 200.
            filled_line.GetComponent< UITexture >().width = (int)(progress * line_width);
            thumb.GetComponent<UIAnchor>().relativeOffset = new Vector2(offset + progress, 0.4f);
            yield return null;
        }

        // Progress never reaches 1 here, so the bar and the thumb snap to full.
        filled_line.GetComponent< UITexture >().width = line_width;
        thumb.GetComponent<UIAnchor>().relativeOffset = new Vector2(1f, 0.4f);

        yield return new WaitForSeconds(1f);
        async.allowSceneActivation = true;
   }
}
