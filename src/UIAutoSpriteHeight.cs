/*
 * At Start, makes a sprite or texture taller by the extra screen height, optionally halved.
 */
using UnityEngine;

public class UIAutoSpriteHeight : MonoBehaviour {
	public  bool isUseHalfScreen;
	// Use this for initialization
	void Start () {
		UISprite sp = GetComponent<UISprite>();
		UITexture tex = GetComponent<UITexture>();
		
		int Append = BasePanel.AppendHeight;
		
		if(isUseHalfScreen)
			Append = Append>>1;
		
		if(sp != null)
		{
			// If the object has both a sprite and a texture, only the sprite is resized.
			sp.height = (int)sp.localSize.y + Append;
		}else if(tex != null)
		{
			tex.height = (int)tex.localSize.y + Append;
		}else
		{
			Debug.LogError("This script need a 'Sprite' or 'Texture' object!");
		}
	}	
}
