/*
 * Plays the ship-item click sound whenever PlaySound is called.
 */
using UnityEngine;

public class FactoryPlaySound : MonoBehaviour 
{
    public void PlaySound()
    {
        MusicManager.instance.Play(AudioConfig.UI_ClickShipItem_BT, null);
    }
}
