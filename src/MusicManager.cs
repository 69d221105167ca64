using UnityEngine;

/// <summary>
/// The game's sound and music player: honours the sound options (PlayerPrefs SoundBg, SoundEffect, SoundFight) and plays through AudioController.
/// </summary>
public class MusicManager : MonoBehaviour
{
    private static MusicManager _instance;

    /// <summary>The scene's MusicManager, or one made on first use.</summary>
    public static MusicManager instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("MusicManager");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<MusicManager>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    private static readonly string[] pveMusic = { AudioConfig.BG_Fight, AudioConfig.BG_Korea_PVE };
    private static readonly string[] pvpMusic = { AudioConfig.BG_Fight };

    /// <summary>The background track now playing (or paused).</summary>
    public string curBGM = string.Empty;
    public AudioClip bgAuidoObj;
    private bool isBattleMusic;

    /// <summary>Plays a sound (a name under Audio/), at parent when given; nothing with the effects switched off.</summary>
    public AudioClip Play(string name, Transform parent = null)
    {
        if (string.IsNullOrEmpty(name) || PlayerPrefs.GetInt("SoundEffect", 1) == 0) return null;
        AudioObject o = AudioController.Play(name, parent);
        return o == null ? null : o.clip;
    }

    /// <summary>Plays a background track in place of the current one.</summary>
    public void PlayMusic(string name)
    {
        curBGM = name;
        isBattleMusic = false;
        if (PlayerPrefs.GetInt("SoundBg", 1) == 0) return;
        AudioController.PlayMusic(name);
    }

    public void Stop(string name)
    {
        if (string.IsNullOrEmpty(name)) return;
        AudioController.Stop(name);
    }

    public void StopAll()
    {
        AudioController.StopAll();
    }

    /// <summary>Stops the background track (over fadeTime seconds in the game; at once here).</summary>
    public void StopMusic(float fadeTime)
    {
        AudioController.StopMusic();
        curBGM = string.Empty;
    }

    public void RandomPlayPVE()
    {
        PlayBattleMusic(pveMusic);
    }

    public void RandomPlayPVP()
    {
        PlayBattleMusic(pvpMusic);
    }

    private void PlayBattleMusic(string[] tracks)
    {
        curBGM = tracks[Random.Range(0, tracks.Length)];
        isBattleMusic = true;
        if (PlayerPrefs.GetInt("SoundFight", 1) == 0 || PlayerPrefs.GetInt("SoundBg", 1) == 0) return;
        AudioController.PlayMusic(curBGM);
    }

    public void StopAllBattleBGmusic()
    {
        if (isBattleMusic)
        {
            for (int i = 0; i < pveMusic.Length; i++) AudioController.Stop(pveMusic[i]);
            for (int i = 0; i < pvpMusic.Length; i++) AudioController.Stop(pvpMusic[i]);
        }
    }

    /// <summary>Back from the background: the track that was playing starts again.</summary>
    public void RePlay()
    {
        if (string.IsNullOrEmpty(curBGM)) return;
        if (isBattleMusic) PlayBattleMusic(new string[] { curBGM });
        else PlayMusic(curBGM);
    }
}
