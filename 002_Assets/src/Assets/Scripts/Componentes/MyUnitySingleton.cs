/*
 * Plays music and sound effects through one object created on first use and kept across scene
 * loads: music loops on one AudioSource, while effects share another, so a new effect replaces one
 * still playing.
 */
using UnityEngine;

public class MyUnitySingleton : MonoBehaviour
{
	private static MyUnitySingleton instance;
	public static bool stop_scroll_changed = false;

	public AudioSource music;
	public AudioSource sound;
	public AudioClip start_music;
	public AudioClip bg_music;
	public AudioClip click_button;
	public AudioClip money_award;
	public AudioClip show_mission;
	public AudioClip hide_mission;
	public AudioClip mission_complete;
	public AudioClip level_up;
	public AudioClip stop_scroll;
	public AudioClip energia_full;

	public static MyUnitySingleton Instance
	{
		get
		{
			// The object is made on first access, so any static call may come first; its clip
			// fields start empty on an object made here.
			if (instance == null) {
				GameObject go = new GameObject("MyUnitySingleton");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<MyUnitySingleton>();
				instance.music = go.AddComponent<AudioSource>();
				instance.music.loop = true;
				instance.sound = go.AddComponent<AudioSource>();
			}
			return instance;
		}
	}

	private static void setMusic(AudioClip clip)
	{
		// Asking for the clip already playing does nothing, so repeated setBGMusic calls don't
		// restart the track.
		if (Instance.music.clip == clip && Instance.music.isPlaying)
			return;
		Instance.music.clip = clip;
		Instance.music.Play();
	}

	private static void playSound(AudioClip clip)
	{
		Instance.sound.clip = clip;
		Instance.sound.Play();
	}

	public static void setStartMusic() { setMusic(Instance.start_music); }
	public static void setBGMusic() { setMusic(Instance.bg_music); }
	public static void playMusic() { Instance.music.Play(); }
	/// <summary>
	/// Stop rather than Pause, so playMusic starts the clip again from the beginning.
	/// </summary>
	public static void pauseMusic() { Instance.music.Stop(); }

	public static void playClickButton() { playSound(Instance.click_button); }
	public static void playMoneyAward() { playSound(Instance.money_award); }
	public static void playShowMission() { playSound(Instance.show_mission); }
	public static void playHideMission() { playSound(Instance.hide_mission); }
	public static void playMissionComplete() { playSound(Instance.mission_complete); }
	public static void playLevelUp() { playSound(Instance.level_up); }
	public static void playEnergiaFull() { playSound(Instance.energia_full); }

	public static void stopScrollChanged()
	{
		stop_scroll_changed = true;
	}

	public static void playStopScroll()
	{
		// Sounds at most once per stopScrollChanged call, since the flag is cleared before
		// playing.
		if (!stop_scroll_changed)
			return;
		stop_scroll_changed = false;
		playSound(Instance.stop_scroll);
	}
}
