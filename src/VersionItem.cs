/*
 * Shows the client version string from ResManager in a label, set in Start; Refresh can be called
 * again to redraw it.
 */
using UnityEngine;

public class VersionItem : MonoBehaviour 
{
    public UILabel VersionLabel;
    
	void Start () 
    {
               Refresh();
	}

	void Update () 
    {
	
	}
    public void Refresh()
    {
        VersionLabel.text = ResManager.GetInstance().GetClientVersion().ToMyString();
    }
    
}
