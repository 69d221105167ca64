/*
 * Plain data holder: an id, a level, and panel and button names.
 */
using UnityEngine;

public class GuideInfo
{
    public ushort id;
    public ushort level;
    public string panelName;
    public string buttonName;
}
