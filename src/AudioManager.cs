/*
 * Keeps the first AudioManager as the shared instance and carries it across scene loads. It plays
 * music loaded from Resources under "Music/" plus the enum name on its own AudioSource, adding one
 * if needed, and reads the volume from PlayerPrefs with 1 as the default.
 */
using UnityEngine;

/// <summary>
/// 音频管理: sound volume setting and the background music, kept across scenes.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public float GetSourcesVolume()
    {
        return PlayerPrefs.GetFloat("SourcesVolume", 1f);
    }

    public void PlayBackGroundMusic(MusicType type, bool loop)
    {
        AudioSource source = GetComponent<AudioSource>();
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
        source.clip = Resources.Load<AudioClip>("Music/" + type);
        source.loop = loop;
        source.Play();
    }
}
