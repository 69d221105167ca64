/*
 * Components that start a music track or a sound through AudioController in Start, on their first
 * frame; an empty audioID plays nothing.
 */
using UnityEngine;

public class PlayMusicOnStart : MonoBehaviour
{
    public string audioID;
    void Start()
    {
        if (!string.IsNullOrEmpty(audioID))
        {
            AudioController.PlayMusic(audioID);
        }
    }
}
public class PlaySoundOnStart : MonoBehaviour
{
    public string audioID;
    void Start()
    {
        if (!string.IsNullOrEmpty(audioID))
        {
            AudioController.Play(audioID, this.transform);
        }
    }
}
