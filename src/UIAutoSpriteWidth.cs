/*
 * At Start, makes a sprite or texture wider by the extra screen width, optionally halved.
 */
using UnityEngine;

public class UIAutoSpriteWidth : MonoBehaviour {
	public  bool isUseHalfScreen;
	// Use this for initialization
	void Start () {
		UISprite sp = GetComponent<UISprite>();
		UITexture tex = GetComponent<UITexture>();
		
		int Append = BasePanel.AppendWidth;
		
		if(isUseHalfScreen)
			Append = Append>>1;
		
		if(sp != null)
		{
			// If the object has both a sprite and a texture, only the sprite is resized.
			sp.width = (int)sp.localSize.x + Append;
		}else if(tex != null)
		{
			tex.width = (int)tex.localSize.x + Append;
		}else
		{
			Debug.LogError("This script need a 'Sprite' or 'Texture' object!");
		}
	}	
}
