/*
 * Component for a war-map background tile; its Start and Update bodies are empty.
 */
using UnityEngine;

public class GuildWarIslandBgItem : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {

    }
}
