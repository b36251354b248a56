/*
 * Counts a level's time down in whole seconds while the game is active and shows it as m:ss. Under
 * 10 seconds it turns red, plays the EndTime sound and ticks every 0.6 s. When the count reaches
 * 0, it stops the sound and calls SetGameOver.
 */
using UnityEngine;

public class LevelTimer : MonoBehaviour {
	private int time_left;
	private float last_tick;
    private UILabel timer_label;
    private GamePlay gameplay;

    private bool tick_started;
    private float time_delay = 1.0f;

	private void Start ()
	{
        timer_label = gameObject.GetComponent<UILabel>();
        timer_label.text = "";
        last_tick = Time.time;
        gameplay = GameObject.Find("MAIN").GetComponent<GamePlay>();
	}

	private void Update (){
        if(gameplay.isGameActive()){
            // Mathf.Abs keeps ticking working if last_tick is ahead of Time.time, such as after a
            // scene reload.
            if((Mathf.Abs(Time.time - last_tick) >= time_delay) && time_left > 0){
                time_left--;
                ShowTime(time_left);
                last_tick = Time.time;
            }
            // Raising the time back to 10 or more, for example through SetLevelTime, restores the
            // 1 s tick and the 255,180,0 label colour.
            if(time_left >= 10){
                if(tick_started){
                    tick_started = false;
                    gameplay.sound_player.Stop(SoundPlayer.SoundType.EndTime);
                    time_delay = 1;
                    timer_label.color = new Color32(255, 180, 0, 255);
                }
            }else if(0 < time_left && time_left < 10){
                if(!tick_started){
                    tick_started = true;
                    gameplay.sound_player.Play(SoundPlayer.SoundType.EndTime);
                    // At 0.6 s per tick, the last 9 counted seconds pass in about 5.4 s of game
                    // time.
                    time_delay = 0.6f;
                    timer_label.color = Color.red;
                }
            }else{
                gameplay.sound_player.Stop(SoundPlayer.SoundType.EndTime);
                gameplay.SetGameOver(0f);
            }
        }
	}
	public void SetLevelTime(int min, int sec){
		// Example: SetLevelTime(2, 5) stores 125, which is shown as 2:05.
		this.time_left = 60 * min + sec;
	}
    public void SetLevelTime(int sec){
        this.time_left = sec;
    }
	public float GetLevelTime(){
		return this.time_left;
	}
	private void ShowTime(int time){
		// Integer division already floors the value: 125 gives 125/60 = 2 and 125%60 = 5, which is
		// padded to 05.
		string minutes = Mathf.Floor(time/60).ToString();
		string seconds = Mathf.Floor(time%60).ToString();
		
		if(Mathf.Floor(time%60) < 10)
			seconds = "0" + seconds;
		
        timer_label.text = minutes + ":" + seconds;
	}
}
