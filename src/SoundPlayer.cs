using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One AudioSource per sound on the behaviour's object, its clip loaded from Sounds/ in Resources.
/// The "Sound" preference sets their volume: 1 on, anything else off.
/// </summary>
public class SoundPlayer {
	public enum SoundType { Music, Click, Win, Lose, DropBomb, Sparkler, Explosion, AddScore, PlayerDeath, EnemyDeath, EnemyRespawn, EnemyAttack,
		EnemyVoice1, EnemyVoice2, EnemyVoice3, EnemyVoice4, BarrierBreak, GetBonus, EndTime, OpenDoor, CloseDoor, Electricity, PlayerSpark }

	private MonoBehaviour behaviour;
	private Dictionary<SoundType, AudioSource> sources = new Dictionary<SoundType, AudioSource>();

	public SoundPlayer(MonoBehaviour mb) {
		behaviour = mb;
	}

	/// <summary>
	/// A level loads every sound, the menu only its music and click; the music starts at once.
	/// </summary>
	public void InitSounds(bool is_level) {
		foreach (SoundType type in System.Enum.GetValues(typeof(SoundType))) {
			if (!is_level && type != SoundType.Music && type != SoundType.Click)
				continue;
			AudioSource source = behaviour.gameObject.AddComponent<AudioSource>();
			source.clip = Resources.Load("Sounds/" + type, typeof(AudioClip)) as AudioClip;
			source.loop = type == SoundType.Music || type == SoundType.Sparkler || type == SoundType.EndTime || type == SoundType.Electricity;
			sources[type] = source;
		}
		UpdateVolume();
		Play(SoundType.Music);
	}

	public void UpdateVolume() {
		foreach (AudioSource source in sources.Values)
			source.volume = PlayerPrefs.GetInt("Sound") == 1 ? 1f : 0f;
	}

	public void Play(SoundType type) {
		Play(type, 0f);
	}

	public void Play(SoundType type, float delay) {
		if (sources.ContainsKey(type))
			sources[type].PlayDelayed(delay);
	}

	public void Play(SoundType type, bool loop) {
		Play(type, 0f, loop);
	}

	/// <summary>
	/// With loop, as the win and lose tunes that take over from the music, the sound repeats until
	/// it is stopped.
	/// </summary>
	public void Play(SoundType type, float delay, bool loop) {
		if (sources.ContainsKey(type))
			sources[type].loop = loop;
		Play(type, delay);
	}

	public void Stop(SoundType type) {
		if (sources.ContainsKey(type))
			sources[type].Stop();
	}

	public void PauseAll() {
		foreach (AudioSource source in sources.Values)
			source.Pause();
	}

	public void ResumeAll() {
		foreach (AudioSource source in sources.Values)
			source.UnPause();
	}
}
