using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by name: loads the clip from Resources (Config.AudioPath) and keeps what is playing.
/// </summary>
public static class AudioController
{
    private static readonly List<AudioObject> playing = new List<AudioObject>();
    private static AudioObject music;

    public static AudioObject Play(string audioID, Transform parent)
    {
        if (string.IsNullOrEmpty(audioID)) return null;
        AudioObject o = new AudioObject();
        o.audioID = audioID;
        o.parent = parent;
        o.clip = Resources.Load(Config.AudioPath + audioID, typeof(AudioClip)) as AudioClip;
        playing.Add(o);
        return o;
    }

    /// <summary>Plays a music track in place of the current one.</summary>
    public static AudioObject PlayMusic(string audioID)
    {
        if (music != null) playing.Remove(music);
        music = Play(audioID, null);
        if (music != null) music.isMusic = true;
        return music;
    }

    public static void Stop(string audioID)
    {
        playing.RemoveAll(o => o.audioID == audioID);
        if (music != null && music.audioID == audioID) music = null;
    }

    public static void StopMusic()
    {
        if (music != null) Stop(music.audioID);
    }

    public static void StopAll()
    {
        playing.Clear();
        music = null;
    }

    public static bool IsPlaying(string audioID)
    {
        return playing.Exists(o => o.audioID == audioID);
    }
}
