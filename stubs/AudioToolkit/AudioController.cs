// Stand-in for the audio toolkit's AudioController (a device): prints what plays, remembers the music and each category's volume.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	static Dictionary<string, float> volumes = new Dictionary<string, float>();
	static string music;
	static AudioController() { Engine.onReset += () => { volumes.Clear(); music = null; }; }

	public static void Play(string audioID) { Debug.Log("[Audio] play " + audioID); }
	public static void PlayMusic(string audioID) { music = audioID; Debug.Log("[Audio] music " + audioID); }
	public static void StopMusic() { music = null; Debug.Log("[Audio] music stopped"); }
	public static bool IsPlaying(string audioID) { return music == audioID; }
	public static float GetCategoryVolume(string category) { return volumes.TryGetValue(category, out float v) ? v : 1f; }
	public static void SetCategoryVolume(string category, float volume) { volumes[category] = volume; }
}
