/*
 * Share prompt that publishes itself as instance on Start. Both buttons hide obj, clear instance
 * and destroy the prompt, and the share button then starts the screenshot-share coroutine on
 * GameManager.
 */
using UnityEngine;

public class ShareItem : MonoBehaviour {
  public static ShareItem instance;
  public GameObject obj;

  // Use this for initialization
  void Start () {
    instance = this;
  }

  private void Update () {

  }

  public void BtnShare() {
    NGUITools.SetActive(obj, false);
    instance = null;
    Destroy (this.gameObject);
    GameManager.GetInstance().StartCoroutine(OpenXLiveController.GetInstance().Share());
  }

  public void BtnClose() {
    instance = null;
    NGUITools.SetActive(obj, false);
    Destroy (this.gameObject);
  }
}
