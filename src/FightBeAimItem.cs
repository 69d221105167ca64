/*
 * Briefly shows a target marker whenever BeAim is called.
 */
using UnityEngine;
using System.Collections;

public class FightBeAimItem : MonoBehaviour {
    public GameObject beAimObj;
    public Animation ani;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
    public void BeAim()
    {
        StartCoroutine(BeAimE());
    }


    /// <summary>
    /// Activates the marker and plays the animation, then hides the marker after one second;
    /// nothing happens if beAimObj is not set.
    /// </summary>
    public IEnumerator BeAimE()
    {
        if (beAimObj)
        {
            beAimObj.SetActive(true);
            ani.Play();
            yield return new WaitForSeconds(1f);
            beAimObj.SetActive(false);
        }
    }

    public void Clear(){
        beAimObj.SetActive(false);
    }
}
