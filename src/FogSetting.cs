/*
 * Holds a scene's fog, ambient, halo and flare values as inspector fields and moves them between
 * the component and Unity's global RenderSettings. GetRenderSetting copies the live scene settings
 * into the fields, so a preset can be captured from the editor context menu, and SetRenderSetting
 * pushes the fields back. The push happens only on devices with at least 1536 MB of system memory,
 * and islandObj is shown or hidden to match that choice.
 */
using UnityEngine;
using System;
public class FogSetting : MonoBehaviour {


    public bool fog;
    public Color fogColor;
    public FogMode fogMode;
    [UnityEngine.Range(0, 1)]
    public float fogDensity;
    public float fogStartDistance;
    public float fogEndDistance;

    public Color ambientLight;

    [UnityEngine.Range(0, 1)]
    public float haloStrength;
    [UnityEngine.Range(0, 1)]
    public float flareStrength;
    public float flareFadeSpeed;


    public GameObject islandObj;

    [ContextMenu("SetRenderSetting")]
    public void SetRenderSetting()
    {
        int memoryLimit = 1536;
        #region special memory settings
        memoryLimit = 1536;
        #endregion
        // SystemInfo.systemMemorySize is in megabytes. Below the limit, fog is switched off and
        // the other render values are left as they were.
        if(SystemInfo.systemMemorySize >= memoryLimit)
        {
            RenderSettings.fog = fog;
            RenderSettings.fogColor = fogColor;
            RenderSettings.fogMode = fogMode;
            RenderSettings.fogDensity = fogDensity;
            RenderSettings.fogStartDistance = fogStartDistance;
            RenderSettings.fogEndDistance = fogEndDistance;

            RenderSettings.ambientLight = ambientLight;

            RenderSettings.haloStrength = haloStrength;
            RenderSettings.flareStrength = flareStrength;
            RenderSettings.flareFadeSpeed = flareFadeSpeed;
        

            // islandObj is optional, and the Unity null check skips it when it is unassigned or
            // destroyed.
            if(islandObj)
            {
                    islandObj.SetActive(true);
            }
        }
        else
        {
            RenderSettings.fog = false;
            if(islandObj)
            {
                islandObj.SetActive(false);
            }
        }       
    }
    [ContextMenu("GetRenderSetting")]
    public void GetRenderSetting()
    {
        fog = RenderSettings.fog;
        fogColor = RenderSettings.fogColor;
        fogMode = RenderSettings.fogMode;
        fogDensity = RenderSettings.fogDensity;
        fogStartDistance = RenderSettings.fogStartDistance;
        fogEndDistance = RenderSettings.fogEndDistance;
        ambientLight = RenderSettings.ambientLight;
        haloStrength = RenderSettings.haloStrength;
        flareStrength = RenderSettings.flareStrength;
        flareFadeSpeed = RenderSettings.flareFadeSpeed;
    }
}
