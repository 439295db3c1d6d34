using UnityEngine;

/// <summary>
/// Plays the game's sounds through one AudioSource, while the sound switch in the settings is on.
/// A sound id names the clip Resources/Sounds/&lt;id&gt;; the ids are given by ENMSnd, SoundType,
/// SoundList, SoundData.Index, SoundMgr.SoundName and the numbers the callers pass.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public const string SOUND_PATH = "Sounds/";

    private static SoundManager g_Instance;

    /// <summary>
    /// Made on first use on an object of its own that lives across scene loads.
    /// </summary>
    public static SoundManager Instance()
    {
        if (g_Instance == null)
        {
            GameObject go = new GameObject("SoundManager");
            DontDestroyOnLoad(go);
            go.AddComponent<AudioSource>();
            g_Instance = go.AddComponent<SoundManager>();
        }
        return g_Instance;
    }

    public void PlaySound2D(int id)
    {
        PlaySound2D(id, 1f);
    }

    public void PlaySound2D(int id, float volume)
    {
        if (!GameData.Instance().settingData.soundOn)
        {
            return;
        }
        AudioClip clip = Resources.Load(SOUND_PATH + id) as AudioClip;
        GetComponent<AudioSource>().PlayOneShot(clip, volume);
    }
}
