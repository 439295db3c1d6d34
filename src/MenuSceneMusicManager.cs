/*
 * Builds one menu music player on first use and keeps it across scene loads. The single object
 * carries both the looping audio source and this behaviour. PlayMusic starts playback only when
 * the music setting is on; PauseMusic pauses it in any case.
 */
using UnityEngine;

/// <summary>
/// The menu's looping music, played while the music switch in the settings is on.
/// </summary>
public class MenuSceneMusicManager : MonoBehaviour
{
    public const string MUSIC_PATH = "Sounds/MenuMusic";

    private static MenuSceneMusicManager g_Instance;

    public static MenuSceneMusicManager Instance()
    {
        if (g_Instance == null)
        {
            GameObject go = new GameObject("MenuSceneMusicManager");
            DontDestroyOnLoad(go);
            AudioSource source = go.AddComponent<AudioSource>();
            // If no AudioClip loads from this path, the source keeps no clip.
            source.clip = Resources.Load(MUSIC_PATH) as AudioClip;
            source.loop = true;
            g_Instance = go.AddComponent<MenuSceneMusicManager>();
        }
        return g_Instance;
    }

    public void PlayMusic()
    {
        if (!GameData.Instance().settingData.musicOn)
        {
            return;
        }
        GetComponent<AudioSource>().Play();
    }

    public void PauseMusic()
    {
        GetComponent<AudioSource>().Pause();
    }
}
