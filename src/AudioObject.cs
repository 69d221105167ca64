using UnityEngine;

/// <summary>
/// One playing sound or music track (AudioController).
/// </summary>
public class AudioObject
{
    public string audioID;
    public AudioClip clip;
    public Transform parent;
    public bool isMusic;
}
