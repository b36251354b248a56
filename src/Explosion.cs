/*
 * Reacts to explosion particles that hit objects while the game is active, using the GamePlay
 * found on the object named MAIN in Start. A hit player ends the round unless the immortal
 * preference is 1. A hit live enemy updates the counters, score and effects, then is respawned or
 * destroyed. A hit barrier breaks.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
    private GamePlay gameplay;
	
	private void Start () {
        gameplay = GameObject.Find("MAIN").GetComponent<GamePlay>();
	}
	
	private void OnParticleCollision(GameObject other){
        if(gameplay.isGameActive()){
		
            if(other.tag == "Player" && PlayerPrefs.GetInt("immortal_enabled", 0) != 1){
                gameplay.isLose = true;
                other.GetComponent<Animation>().Play("Death");
                gameplay.sound_player.Play(SoundPlayer.SoundType.PlayerDeath);
            }
            // Checking that EnemyAI is enabled stops one enemy being counted twice, because it is
            // disabled right after the first hit.
            if(other.tag == "Enemy" && other.GetComponent<EnemyAI>().enabled){
                gameplay.ui.enemy_counter.SetValue(gameplay.ui.enemy_counter.GetValue()-1);
                gameplay.ui.score_counter.SetValue(gameplay.ui.score_counter.GetValue()+100);
                gameplay.ui.show_score.GetComponent<UILabel>().text = "+100";
                gameplay.ui.show_score.GetComponent<Animation>().Play("show_score");
                gameplay.sound_player.Play(SoundPlayer.SoundType.AddScore, 1f);
                other.GetComponent<EnemyAI>().enabled = false;
                other.GetComponent<Animation>().Play("Death");
                gameplay.sound_player.Play(SoundPlayer.SoundType.EnemyDeath);
                gameplay.ShowBonus(VectorHelper.getVectorWithY(other.transform.position, 30f));

				other.GetComponentInChildren<Blood>().Show();

                // enemyCount still includes the dying enemy, since its EnemyAI is only disabled.
                // Example: the counter goes from 5 to 4 with 3 enemies in the scene, and 4 >= 3,
                // so the enemy is respawned. If the counter goes from 3 to 2, then 2 < 3, so it is
                // destroyed after 2 s.
                if(gameplay.ui.enemy_counter.GetValue() >= enemyCount())
                    gameplay.RespawnEnemy(other);
                else
                    Destroy(other, 2f);
            }
            if(other.tag == "Barrier"){
                other.GetComponent<BarrierDestruction>().Destruct();
                gameplay.sound_player.Play(SoundPlayer.SoundType.BarrierBreak);
            }
        }
	}
    private int enemyCount(){
        int enemy_count = 0;
        foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            if(enemy.GetComponent<EnemyAI>() != null)
                enemy_count++;

        return enemy_count;
    }
}
