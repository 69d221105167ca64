/*
 * Drives the full-screen cover shown while the main scene is swapped in. ReadyShowScene puts up an
 * opaque, input-blocking cover with its texture; ShowToScene then restarts the alpha tweens on the
 * cover sprite and info label, and OnAlphaFinish hides the sprite and stops both tweens. instance
 * is set in Start, so GetInstance returns null until then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ToScene : MonoBehaviour 
{
    private static ToScene instance = null;
    public GameObject toSceneObj;
    public UISprite toSceneSprite;
    public UILabel infoLabel;
    public GameObject textureObj;

    public TipsInfoItem tipsInfoItem;

	void Start () 
    {
        instance = this;
}

	void Update () 
    {
	
	}
    public static ToScene GetInstance()
    {
        return instance;
    }
    /// <summary>
    /// With isUseDefaultView false the sprite is made transparent at once instead of fading.
    /// </summary>
    public void ShowToScene(bool isUseDefaultView = true)
    {
        NGUITools.SetActive(toSceneObj, true);
        NGUITools.SetActive(textureObj, false);
        NGUITools.SetActive(infoLabel.gameObject, true);
        infoLabel.text = string.Empty;
        infoLabel.GetComponent<TweenAlpha>().enabled = true;
        infoLabel.GetComponent<TweenAlpha>().ResetToBeginning();
        if (isUseDefaultView == true)
        {
            toSceneSprite.GetComponent<TweenAlpha>().enabled = true;
            toSceneSprite.GetComponent<TweenAlpha>().ResetToBeginning();
        }
        else 
        {
            toSceneSprite.alpha = 0;
        }
        

    }
    public void ReadyShowScene()
    {
        tipsInfoItem.Show();
        NGUITools.SetActive(toSceneObj, true);
        // The BoxCollider is enabled so clicks do not reach the UI underneath while the cover is
        // opaque.
        toSceneSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
        NGUITools.SetActive(toSceneSprite.gameObject, true);
        toSceneSprite.alpha = 1;
        NGUITools.SetActive(infoLabel.gameObject, false);
        NGUITools.SetActive(textureObj, true);
        infoLabel.text = string.Empty;
        
    }
    public void OnAlphaFinish()
    {
        NGUITools.SetActive(toSceneSprite.gameObject, false);
        toSceneSprite.GetComponent<TweenAlpha>().enabled = false;
        infoLabel.GetComponent<TweenAlpha>().enabled = false;
    }
    /// <summary>
    /// Types the text out one character every 0.1 seconds, after turning literal backslash-n
    /// sequences into line breaks, then starts the fade. index runs from 0 to the full length
    /// inclusive, so a 5-character text takes 6 steps, about 0.6 seconds.
    /// </summary>
    public IEnumerator ShowInfo(string info)
    {
        NGUITools.SetActive(infoLabel.gameObject, true);
        NGUITools.SetActive(textureObj, false);
        int index = 0;
        var str = info.Replace("\\n", "\n");
        while (index <= str.Length)
        {
            infoLabel.text = str.Substring(0, index);
            index++;
            yield return new WaitForSeconds(0.1f);
        }
        ShowToScene(true);
        yield break;
    }
}
