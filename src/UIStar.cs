/*
 * Shows filled stars against background slots. Everything is hidden first, then the first star
 * filled sprites and the first maxStar non-null backgrounds are shown, so star 2 and maxStar 5
 * gives two stars over five slots.
 */
using System.Collections.Generic;
using UnityEngine;
public class UIStar : MonoBehaviour {
	
	public List<UISprite> spriteList;
	public List<UISprite> spriteBgList;

	public void SetStar(int star,int maxStar) {
        
		foreach(var item in spriteList){
			NGUITools.SetActive(item.gameObject, false);
		}
		for(int i=0;i<star;i++){
			NGUITools.SetActive(spriteList[i].gameObject, true);
		}
		foreach(var item in spriteBgList){
			if (item != null)
			{
				NGUITools.SetActive(item.gameObject, false);
			}
		}
		for (int k = 0; k < maxStar; k++)
		{
			if (spriteBgList[k] != null)
			{
				NGUITools.SetActive(spriteBgList[k].gameObject, true);
			}
		}
	}

}
