/*
 * Swaps the miss sprite to another atlas sprite on Start when examine mode is on.
 */
using UnityEngine;

public class ReplaceExamineMiss : MonoBehaviour {

    public UISprite MissSprite;

	void Start () {
		if(AccountControl.isExamineMode)
		{
			MissSprite.spriteName = "zhandouzhong58_sh";
		}

	}
}
